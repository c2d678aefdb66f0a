/*
 * Hosts the add-policy flow: after the base setup it adds a back button to the header, sets the
 * title text and the notification-bell flag, then puts an AddPolicyProductCategoriesFragment into
 * the flMainContainer frame through the child fragment manager.
 */
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens.AddPolicy
{
    public class AddPolicyContainerFragment: BaseFragmentWithDynamicHeader<TitleCommonHeader>
    {

        protected override int LayoutResource => Resource.Layout.base_tabs_fragment_with_header;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.AddBackButton(Navigator);
            
            HeaderView.TitleTextView.Text = "Add Policy";
            HeaderView.IsAddNotificationBell = true;

            // Replace, not Add, so if this runs again the frame gets a fresh category fragment in
            // place of any fragment already in flMainContainer, rather than a second one stacked
            // on top.
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.flMainContainer, new AddPolicyProductCategoriesFragment())
                .Commit();
        }

	}
}
