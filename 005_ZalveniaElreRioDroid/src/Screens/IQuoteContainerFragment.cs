/*
 * Puts the version 3 quote categories fragment inside a header titled "I Quote" that has a back
 * button and a notification bell.
 */
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class IQuoteContainerFragment : BaseFragmentWithDynamicHeader<TitleCommonHeader>
	{
		protected override int LayoutResource => Resource.Layout.fragment_iQuote_container;

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			base.OnCreatedView(inflater);

			HeaderView.AddBackButton(Navigator);
			HeaderView.TitleTextView.Text = "I Quote";
            HeaderView.IsAddNotificationBell = true;

			var fragment = new IQuoteProductCategoriesFragmentV3();
			// Replace leaves a single category fragment in the container.
			ChildFragmentManager.BeginTransaction().Replace(Resource.Id.iQuoteFragmentContainer, fragment).Commit();
		}
	}
}
