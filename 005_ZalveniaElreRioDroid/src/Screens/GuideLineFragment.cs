/*
 * Shows a guideline menu: a vertical RecyclerView lists two fixed entries, General Guide and Use
 * My Quotes, each paired with an action that runs the matching navigation command on the view
 * model. GuideLineAdapter is handed the label–action pairs and presumably connects each row to its
 * action. A back button in the header returns to the previous screen.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System.Collections.Generic;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Screens.GuideLine;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Zalvenia.ElreRio.Droid.Views.Headers;

    public class GuideLineFragment : BaseFragmentWithDynamicHeader<CommonHeader, GuideLineViewModel>
    {
        private RecyclerView _guideLineRecylerView;
        /// <summary>
        /// The RecyclerView is looked up on first access and cached in the field above.
        /// </summary>
        protected RecyclerView GuideLineRecyclerView => _guideLineRecylerView ?? (_guideLineRecylerView = FindViewById<RecyclerView>(Resource.Id.guid_line_recycler_view));

        protected override int LayoutResource => Resource.Layout.fragment_guid_line;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitData();
            AddBackButton();
        }
        private void AddBackButton()
        {
            // This back button takes the fragment's Activity as its context, while the dependant
            // screens use the application context.
            var backButton = ZalveniaHeaderItem.CreateImageButton(Activity, Resource.Drawable.icon_back, Navigator.GoBack);

            var leftButtons = new List<ZalveniaHeaderItem>() { backButton };
            HeaderView.SetLeftItems(leftButtons);
        }
        private void InitData()
        {
            // Each tuple pairs a localized label with a callback; the navigation commands are run
            // with a null parameter.
            var items = new List<System.Tuple<string, System.Action>>()
            {
                new System.Tuple<string, System.Action>(AppResources.GeneralGuide, () => ViewModel.NavigateToGeneralGuide.Execute(null)),
                new System.Tuple<string, System.Action>(AppResources.UseMyQuotes, () => ViewModel.NavigateToUseMyQuotes.Execute(null))
            };

            // A LinearLayoutManager must be set, or the RecyclerView has no layout for its rows.
            var layoutManager = new LinearLayoutManager(Activity);
            GuideLineRecyclerView.SetLayoutManager(layoutManager);

            var adapter = new GuideLineAdapter(items);
            GuideLineRecyclerView.SetAdapter(adapter);
        }

        protected override void SetBindings()
        {
        }
    }
}
