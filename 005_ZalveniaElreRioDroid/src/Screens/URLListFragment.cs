/*
 * Shows a list of URLs: a vertical RecyclerView is given a URLListAdapter filled with the items
 * from GetItems. A back button is added to the header. GetItems returns an empty list, so the
 * screen shows no rows until entries are added there.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System.Collections.Generic;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Screens.GuideLine;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Android.App;
    using Android.Support.V4.Content;
    using Zalvenia.ElreRio.Droid.Views.Headers;

    public class URLListFragment : BaseFragmentWithDynamicHeader<CommonHeader, URLListViewModel>
    {
        private RecyclerView _urlRecylerView;
        protected override int LayoutResource => Resource.Layout.fragment_url_lists;

        protected RecyclerView UrlRecyclerView => _urlRecylerView ?? (_urlRecylerView = FindViewById<RecyclerView>(Resource.Id.url_recycler_view));
        
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControl();
            // This back button uses the application context and the icon_back drawable.
            var backButton = ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.icon_back, Navigator.GoBack);
            var leftButtons = new List<ZalveniaHeaderItem>() { backButton };
            HeaderView.SetLeftItems(leftButtons);
        }
        private void InitControl()
        {
            // The layout manager is set before the adapter.
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(Activity);
            UrlRecyclerView.SetLayoutManager(layoutManager);

            var items = GetItems();

            // The adapter takes the list through its Urls property instead of a constructor.
            var adapter = new URLListAdapter()
            {
                Urls = items,
            };
            UrlRecyclerView.SetAdapter(adapter);
        }
        /// <summary>
        /// Each URLItem added here becomes one row, showing its Title and running its Handler when
        /// tapped.
        /// </summary>
        private List<URLItem> GetItems()
        {
            return new List<URLItem>()
            {
                
            };
        }
        protected override void SetBindings()
        {
        }
    }

}
