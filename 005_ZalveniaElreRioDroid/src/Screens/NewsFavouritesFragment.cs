/*
 * Shows the user's favourite news by reusing the typed news list screen with favourites-specific
 * loading, paging and refresh. The screen reads the news type and category from the navigation
 * argument. It fills the adapter from the view model's NewsFavourites collection. It pages further
 * with LoadMoreFavourites until the view model reports that all favourites are loaded.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsFavouritesFragment : NewsListByTypeAndCategoryFragment
    {
        /// <summary>
        /// Does not call the base LoadData, so the regular news-and-promotions request is not made
        /// for this screen.
        /// </summary>
        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                // The argument is expected as a pair of ints: the news type first, then the news
                // category.
                var temp = arg as Tuple<int, int>;
                ViewModel.NewsType = (NewsType)temp.Item1;
                ViewModel.NewsCategory = (NewsCategory)temp.Item2;
            }
            ViewModel.GetFavouriteNewsFromServer(willShowLoading: true, onCompleted: null);
        }

        protected override void SetupAdapter()
        {
            // Only a selection callback is set, so swipe-dismissing an item just removes it from
            // NewsFavourites through the adapter.
            this._adapter = new NewsListByTypeAndCategoryAdapter(Navigator)
            {
                OnItemSelected = (newsId) =>
                {
                    ViewModel.UpdateViewOfNews(newsId);
                }
            };
            // The adapter shares the view model's collection instance, so later changes only need
            // a NotifyDataSetChanged.
            this._adapter.NewPromotions = ViewModel.NewsFavourites;
            this._adapter.NotifyDataSetChanged();
        }

        protected override void SetupRecyclerViewScrollListener(LinearLayoutManager _linearManager)
        {
            var endlessScrollListener = new EndlessScrollListener(_linearManager, _adapter)
            {
                PagingNumber = ViewModel.NewsAndPromotionNumber,
            };

            endlessScrollListener.LoadMoreEvent += (sender, e) =>
            {
                // Clearing IsLoadMore is left to the NewsFavourites binding, which stops the
                // listener from asking again while a page is loading.
                if (!ViewModel.IsAllFavouritesLoaded)
                {
                    _adapter.IsLoadMore = true;
                    ViewModel.LoadMoreFavourites();
                }
            };

            _recyclerView.AddOnScrollListener(endlessScrollListener);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.NewsFavourites).WhenSourceChanges(() =>
            {
                _adapter.NotifyDataSetChanged();
                _adapter.IsLoadMore = false;
            }).AttachTo(_bindings);
        }

        protected override void RefreshLayout(object sender, EventArgs e)
        {
            // The spinner is hidden at once, and the reload runs without the loading indicator.
            _swipeRefreshLayout.Refreshing = false;
            this.ViewModel.GetFavouriteNewsFromServer(willShowLoading: false, onCompleted: null);
        }
    }
}
