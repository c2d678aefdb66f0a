/*
 * A paged, swipe-to-refresh news list whose type and category come from a constructor or from the
 * navigation argument. InitControls builds the adapter before the recycler view, because the
 * recycler, the scroll listener and the touch helper all use the adapter. The adapter shares the
 * view model's NewsPromotions collection. The NewsPromotions binding only notifies it and clears
 * IsLoadMore. The endless scroll listener raises LoadMoreEvent near the end of the list. The
 * fragment then sets IsLoadMore and asks the view model for the next page. Subclasses change
 * loading, adapter and paging through the virtual methods.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsListByTypeAndCategoryFragment : BaseFragmentWithDynamicHeader<CommonHeader, NewsListByTypeAndCategoryViewModel>
    {
        protected SwipeRefreshLayout _swipeRefreshLayout;
        protected NewsListByTypeAndCategoryAdapter _adapter;
        protected RecyclerView _recyclerView;

        protected override int LayoutResource => Resource.Layout.fragment_news_favourite;
        /// <summary>
        /// Set to false by each constructor that takes a type or category.
        /// </summary>
        protected bool _hasHeader = true;

        public NewsListByTypeAndCategoryFragment()
        {
            
        }

        /// <summary>
        /// These constructors write to ViewModel during construction, so the view model must
        /// already exist when the parameterless constructor returns.
        /// </summary>
        public NewsListByTypeAndCategoryFragment(NewsType newsType) : this()
        {
            ViewModel.NewsType = newsType;
            _hasHeader = false;
        }

        public NewsListByTypeAndCategoryFragment(NewsCategory newsCategory) : this()
        {
            ViewModel.NewsCategory = newsCategory;
            _hasHeader = false;
        }

        public NewsListByTypeAndCategoryFragment(NewsType newsType, NewsCategory newsCategory) : this()
        {
            ViewModel.NewsType = newsType;
            ViewModel.NewsCategory = newsCategory;
            _hasHeader = false;
        }

        protected virtual void LoadDataForNewsListByTypeAndCategory()
        {
            // Reloads the list without the loading indicator.
            this.ViewModel.GetNewsAndPromotionsFromServer(false);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // A non-null argument overrides any type or category given to the constructor: Item1
            // is cast to NewsType, Item2 to NewsCategory.
            if (arg != null)
            {
                var temp = arg as Tuple<int, int>;
                ViewModel.NewsType = (NewsType)temp.Item1;
                ViewModel.NewsCategory = (NewsCategory)temp.Item2;
            }

            LoadDataForNewsListByTypeAndCategory();
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Does not call the base OnCreatedView; all setup happens in InitControls.
            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            this._swipeRefreshLayout.Refresh += this.RefreshLayout;
        }

        protected virtual void RefreshLayout(object sender, EventArgs e)
        {
            // The refresh spinner is hidden straight away, before the reload finishes.
            _swipeRefreshLayout.Refreshing = false;
            LoadDataForNewsListByTypeAndCategory();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // Any exception raised while detaching the refresh handler is swallowed, so
            // unregistering never throws from here.
            try
            {
                if (this._swipeRefreshLayout != null)
                {
                    this._swipeRefreshLayout.Refresh -= (this.RefreshLayout);
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void InitControls()
        {
            // The header is hidden whichever constructor was used.
            HeaderView.Visibility = ViewStates.Gone;
            // Must run before SetupRecyclerView, which attaches _adapter and passes it to the
            // scroll listener and the touch helper.
            SetupAdapter();

            _swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefresh);
            // Sets the colours the refresh spinner cycles through.
            _swipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1,
                                                        App.Instance.Configs.MainColor1,
                                                        Resource.Color.colorPrimaryDark);
            SetupRecyclerView();
        }

        private void SetupRecyclerView()
        {
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // This is true only until the base SetupRecyclerViewScrollListener sets it to false;
            // an override that does not reset it leaves it true.
            _recyclerView.HasFixedSize = true;
            // Removing the item animator means inserts, removals and changes appear without
            // animation.
            _recyclerView.SetItemAnimator(null);
            _recyclerView.SetAdapter(_adapter);
            var _linearManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(_linearManager);

            SetupRecyclerViewScrollListener(_linearManager);


            // The touch helper passes swipe and drag gestures on to the adapter through the
            // callback wrapping it.
            var itemTouchHelperCallback = new HomeItemTouchHelperCallback(_adapter);
            var mItemTouchHelper = new ItemTouchHelper(itemTouchHelperCallback);
            mItemTouchHelper.AttachToRecyclerView(_recyclerView);
        }

        protected virtual void SetupRecyclerViewScrollListener(LinearLayoutManager _linearManager)
        {
            var endlessScrollListener = new EndlessScrollListener(_linearManager, _adapter)
            {
                PagingNumber = ViewModel.NewsAndPromotionNumber,
            };

            endlessScrollListener.LoadMoreEvent += (sender, e) =>
            {
                // Nothing is requested once the view model reports that every item is loaded,
                // although the listener may keep raising the event.
                if (!ViewModel.IsAllNewsLoaded)
                {
                    _adapter.IsLoadMore = true;
                    ViewModel.LoadMoreNewPromotions();
                }
            };

            _recyclerView.AddOnScrollListener(endlessScrollListener);
            _recyclerView.HasFixedSize = false;            
        }

        protected virtual void SetupAdapter()
        {
            this._adapter = new NewsListByTypeAndCategoryAdapter(this.Navigator)
            {
                OnNewPromotionRemoved = (newPromotion) =>
                {
                },
                OnItemSelected = (newsId) =>
                {
                    ViewModel.UpdateViewOfNews(newsId);
                },
                OnDeleteItem = ViewModel.DeleteNewsPromotion,
            };

            // The view model's collection instance is shared rather than copied, so the binding
            // below only needs to notify the adapter.
            this._adapter.NewPromotions = ViewModel.NewsPromotions;
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.NewsPromotions).WhenSourceChanges(() =>
            {
                if (this.ViewModel.NewsPromotions != null)
                {
                    // The adapter keeps reading the collection assigned in SetupAdapter. Clearing
                    // IsLoadMore lets the scroll listener trigger the next page.
                    _adapter.NotifyDataSetChanged();
                    _adapter.IsLoadMore = false;
                }
            }).AttachTo(_bindings);
        }

        #region Ultilities
        /// <summary>
        /// Builds a dialog whose only button, a negative one labelled Delete, runs onDelete when
        /// pressed.
        /// </summary>
        private Android.App.AlertDialog CreateNewsPromotionOptions(Action onDelete)
        {
            var builder = new Android.App.AlertDialog.Builder(this.Context);
            builder.SetNegativeButton("Delete", (s, e) =>
            {
                onDelete?.Invoke();
            });
            return builder.Create();
        }
        #endregion

        #region EndlessScrollListener
        protected class EndlessScrollListener : RecyclerView.OnScrollListener
        {
            private readonly LinearLayoutManager LayoutManager;
            private readonly NewsListByTypeAndCategoryAdapter _adapter;

            public event EventHandler LoadMoreEvent;

            /// <summary>
            /// Defaults to 9, but both fragments in this document overwrite it with the view
            /// model's page size.
            /// </summary>
            public int PagingNumber { get; set; } = 9;

            public EndlessScrollListener(LinearLayoutManager layoutManager, NewsListByTypeAndCategoryAdapter adapter)
            {
                LayoutManager = layoutManager;
                this._adapter = adapter;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);

                // ChildCount is the number of rows currently laid out, which is roughly the
                // visible rows rather than the whole list.
                int totalItemCount = recyclerView.ChildCount;
                int itemCount = recyclerView.GetAdapter().ItemCount;
                int firstVisibleItem = LayoutManager.FindFirstVisibleItemPosition();



                if (!_adapter.IsLoadMore)
                {
                    // Both fragments pass the recycler's own adapter, so itemCount equals
                    // _adapter.ItemCount and this test reduces to having at least PagingNumber
                    // items. For example, 5 items with a page size of 9 never trigger a load.
                    if (itemCount >= (_adapter.ItemCount >= PagingNumber ? _adapter.ItemCount : PagingNumber))
                    {
                        // Fires when the laid-out rows reach the end of the list. With 12 items, 6
                        // laid-out rows and a first visible position of 6, 6 + 6 >= 12 raises the
                        // event.
                        if ((totalItemCount + firstVisibleItem >= itemCount))
                        {
                            LoadMoreEvent?.Invoke(this, null);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
