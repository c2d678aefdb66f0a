/*
 * Shows a paged, pull-to-refresh list of publications and hosts a renewals list in a second
 * screen. The fragment asks its view model for publications, and a binding on
 * ViewModel.Publications copies them into a new collection for the adapter. That copy either
 * replaces the list or appends a load-more page to the rows already shown. Setting the adapter's
 * collection rebuilds its per-row view types, and each row's holder fills in text and loads a
 * cover and an avatar image. A scroll listener requests the next page near the end of the list;
 * the adapter's IsLoadMore flag and the fragment's IsLoaded flag stop repeat or endless requests.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V4.Text;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PublicationsViewHolder : BaseViewHolder<NewPromotion, PublicationsItemViewModel>
    {
        /// <summary>
        /// Backing fields for the view properties below; each property calls FindViewById only on
        /// first access and reuses the cached view afterwards.
        /// </summary>
        private ImageViewAsync _imageNewsImageView;
        private AppCompatTextView _titleNewsTextView;
        private AppCompatTextView _contentNewsTextView;
        private AppCompatTextView _dateNotifyTextView;
        private ImageViewAsync _avataImageView;

        public Action<string> OnItemSelected { get; set; }

        public ImageViewAsync ImageNewsImageView =>
            _imageNewsImageView ?? (_imageNewsImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.itemNewsRoot));

        public AppCompatTextView TitleNewsTextView =>
            _titleNewsTextView ?? (_titleNewsTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.lblTitle));

        public AppCompatTextView ContentNewsTextView =>
            _contentNewsTextView ?? (_contentNewsTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.lblDescription));

        public AppCompatTextView DateNewsTextView =>
            _dateNotifyTextView ?? (_dateNotifyTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.lblDate));

        public ImageViewAsync AvataImageView =>
            _avataImageView ?? (_avataImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.imgAvatar));


        /// <summary>
        /// Main-looper handler used by RunOnUiThread, so the image Error and Finish callbacks
        /// change view visibility on the main thread whatever thread they run on.
        /// </summary>
        private Handler _handler = new Handler(Looper.MainLooper);

        public PublicationsViewHolder(View view) : base(view)
        {
            // ViewModel is read when the click happens, so a recycled holder acts on the
            // publication assigned by its most recent Update.
            view.Click += (sender, e) =>
            {
                ViewModel.NavigateToDetailsCommand.Execute(null);
            };
        }

        /// <summary>
        /// The adapter cannot await this async void method. Text fields are set at once, then the
        /// cover load is awaited before the avatar load begins.
        /// </summary>
        public async void Update(NewPromotion item)
        {
            ViewModel.Publication = item;
            // When Description is null this step is skipped and the description view keeps
            // whatever text it already had.
            if (item.Description != null)
            {
                // Parsing the HTML and calling ToString drops the markup, leaving only the plain
                // text for the label.
                ISpanned content = HtmlCompat.FromHtml(item.Description, HtmlCompat.FromHtmlModeLegacy);
                ContentNewsTextView.Text = content.ToString();
            }

            // The template's first argument is the relative age of ModifiedDate and its second is
            // the author name.
            DateNewsTextView.Text = string.Format(AppResources.TimeByAgentTemplate,
                DateTimeHelper.TimeAgo(item.ModifiedDate),
                item.CreatedByName);
            TitleNewsTextView.Text = item.Title;

            await ApplyCoverImage(item);
            await ApplyAvatar(item);
        }

        private async Task ApplyAvatar(NewPromotion item)
        {
            // A null or empty URL skips loading and clears the avatar bitmap instead.
            if (!string.IsNullOrEmpty(item.AvatarUrl))
            {
                try
                {
                    // The view is hidden while loading and made visible again in both Error and
                    // Finish, so it reappears whether or not the load succeeds.
                    // DownSampleInDip(20, 0) scales to 20 dip wide, and the zero height lets the
                    // aspect ratio decide.
                    AvataImageView.Visibility = ViewStates.Invisible;
                    await ImageService.Instance.LoadUrl(item.AvatarUrl)
                               .FadeAnimation(true, false)
                               .DownSampleInDip(20, 0)
                               .Error(obj =>
                               {
                                   RunOnUiThread(() => { AvataImageView.Visibility = ViewStates.Visible; });
                               })
                               .Finish(obj =>
                               {
                                   RunOnUiThread(() => { AvataImageView.Visibility = ViewStates.Visible; });
                               })
                               .IntoAsync(AvataImageView);
                }
                catch (Exception)
                {
                    AvataImageView.SetImageBitmap(null);
                }
            }

            else
            {
                AvataImageView.SetImageBitmap(null);
            }
        }

        private async Task ApplyCoverImage(NewPromotion item)
        {
            if (!string.IsNullOrEmpty(item.ImageUrl))
            {
                try
                {
                    // The screen width in pixels comes from the current BaseActivity. For example,
                    // on a 1080-pixel-wide display the cover is downsampled to 1080 pixels wide.
                    DisplayMetrics displaymetrics = new DisplayMetrics();
                    BaseActivity.Instance.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);

                    ImageNewsImageView.Visibility = ViewStates.Invisible;
                    await ImageService.Instance.LoadUrl(item.ImageUrl)
                               .FadeAnimation(true, false)
                               .DownSample(displaymetrics.WidthPixels)
                               .Error(obj =>
                               {
                                   RunOnUiThread(() => { ImageNewsImageView.Visibility = ViewStates.Visible; });
                               })
                               .Finish(obj =>
                               {
                                   RunOnUiThread(() => { ImageNewsImageView.Visibility = ViewStates.Visible; });
                               })
                               .IntoAsync(ImageNewsImageView);
                }
                catch (Exception)
                {
                    ImageNewsImageView.SetImageBitmap(null);
                }
            }

            else
            {
                ImageNewsImageView.SetImageBitmap(null);
            }
        }
        /// <summary>
        /// Posts the action to the main-looper handler. The action runs on a later loop pass even
        /// when the caller is already on the main thread.
        /// </summary>
        private void RunOnUiThread(Action action)
        {
            _handler.Post(() =>
            {
                action.Invoke();
            });
        }

        /// <summary>
        /// Disposes the handler only on the managed path; nulling it makes a repeated Dispose skip
        /// this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_handler != null)
                {
                    _handler.Dispose();
                    _handler = null;
                }
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Supplies publication rows to the RecyclerView, giving every row the same layout and holder
    /// type.
    /// </summary>
    public class PublicationsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Every row's view type is ItemViewNewType; NewsSection is not read in this adapter.
        /// </summary>
        protected const int ItemViewNewType = 3;
        protected const int NewsSection = 101;

        /// <summary>
        /// The fragment sets this before it requests the next page. While it is true the scroll
        /// listener raises nothing and the binding appends rather than replaces; the binding clears
        /// it after merging.
        /// </summary>
        public bool IsLoadMore { get; set; }
        public Action<string> OnItemSelected { get; set; }
        private List<int> _listType;
        private SmartCollection<NewPromotion> _newPromotions;
        /// <summary>
        /// Rows must be updated by assigning a new collection here, because only this setter
        /// rebuilds _listType; changing the collection in place leaves the types out of step with
        /// ItemCount.
        /// </summary>
        public SmartCollection<NewPromotion> Publications
        {
            get { return _newPromotions; }
            set
            {
                _newPromotions = value;
                UpdateListType();
            }
        }

        public INavigator Navigator { get; set; }

        #region API

        /// <summary>
        /// A null collection yields zero rows.
        /// </summary>
        public override int ItemCount => Publications?.Count ?? 0;

        #endregion

        public PublicationsAdapter(INavigator Navigator)
        {
            this.Navigator = Navigator;
        }

        /// <summary>
        /// _listType is null until Publications is first assigned. RecyclerView only asks for
        /// positions below ItemCount, and that count is zero before then.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return _listType[position];
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Publications[position];

            // The cast always succeeds here because OnCreateViewHolder creates only
            // PublicationsViewHolder instances.
            PublicationsViewHolder vh = holder as PublicationsViewHolder;
            vh.Update(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The same layout is inflated for every viewType. attachToRoot is false because the
            // RecyclerView attaches the view itself.
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_of_promotions, parent, false);
            PublicationsViewHolder viewHolder = new PublicationsViewHolder(view)
            {
                OnItemSelected = newsId => { OnItemSelected?.Invoke(newsId); }
            };

            return viewHolder;
        }

        #region update data of adapter

        private void UpdateListType()
        {
            // Builds a new list with one entry per publication. For example, 5 publications
            // produce the types [3, 3, 3, 3, 3].
            _listType = new List<int>();

            //news
            var newsCount = Publications?.Count ?? 0;
            for (var i = 1; i <= newsCount; i++)
            {
                _listType.Add(ItemViewNewType);
            }
        }

        #endregion

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            return false;
        }

        public void OnItemDismiss(int position)
        {
        }

        public Action<Notification> OnNotificationRemoved { get; set; }

        protected virtual bool ShouldShowHeader(int section)
        {
            return true;
        }
    }

    /// <summary>
    /// Screen with a back-button header, pull-to-refresh and endless scrolling over the
    /// publications of an optional agent.
    /// </summary>
    public class PublicationsFragment : BaseFragmentWithDynamicHeader<CommonHeader, PublicationsViewModel>
    {
        /// <summary>
        /// True between OnPause and OnResume; while it is true the binding leaves the list
        /// untouched except for load-more pages.
        /// </summary>
        private bool _isNavigated;
        private PublicationsAdapter _adapter;
        private RecyclerView _recyclerView;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private AppCompatTextView _lblNodata;
        protected AppCompatTextView LabelNoData => _lblNodata ?? (_lblNodata = RootView.FindViewById<AppCompatTextView>(Resource.Id.lblNodata));


        protected override int LayoutResource => Resource.Layout.publications_fragment;

        private bool _hasHeader = true;

        public PublicationsFragment()
        {
            ViewModel = new PublicationsViewModel();
        }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Clears IsLoaded so load-more is allowed again after a fresh first page. The binding sets
        /// it back to true when a load-more page comes back empty.
        /// </summary>
        private void LoadPublications()
        {
            IsLoaded = false;
            ViewModel.GetPublicationsFromServer(false, null);
        }

        /// <summary>
        /// A non-null arg is taken as the agent id. An arg that is not a string becomes null
        /// through the as cast.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (arg != null)
            {
                ViewModel.AgentId = arg as string;
            }

            LoadPublications();
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            _swipeRefreshLayout.Refresh += RefreshLayout;
        }

        /// <summary>
        /// The spinner is hidden right away instead of waiting for the reload to finish.
        /// </summary>
        private void RefreshLayout(object sender, EventArgs e)
        {
            _swipeRefreshLayout.Refreshing = false;
            LoadPublications();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            // Any exception while detaching the refresh handler is ignored.
            try
            {
                if (_swipeRefreshLayout != null)
                {
                    _swipeRefreshLayout.Refresh -= RefreshLayout;
                }
            }
            catch (Exception)
            {
            }
        }

        private void InitControls()
        {
            if (!_hasHeader)
            {
                HeaderView.Visibility = ViewStates.Gone;
            }
            else
            {
                // Builds a header back button that calls Navigator.GoBack.
                var btnBack = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.back_button_100,
                    Navigator.GoBack);
                var leftItems = new List<ZalveniaHeaderItem>
                {
                    btnBack
                };

                HeaderView.SetLeftItems(leftItems);
            }

            // Item selections from the rows are forwarded to ViewModel.UpdateViewOfNews with the
            // news id.
            _adapter = new PublicationsAdapter(Navigator)
            {
                OnItemSelected = newsId =>
                {
                    ViewModel.UpdateViewOfNews(newsId);
                }
            };

            _swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            _swipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1,
                Resource.Color.progress_circle_color);

            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // A null item animator turns off change animations when NotifyDataSetChanged redraws
            // the list.
            _recyclerView.HasFixedSize = true;
            _recyclerView.SetItemAnimator(null);
            _recyclerView.SetAdapter(_adapter);
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(linearLayoutManager);

            #region event of recyclerview

            // PagingNumber from the view model replaces the listener's default of 9.
            EndlessScrollListener endlessScrollListener = new EndlessScrollListener(linearLayoutManager, _adapter);
            endlessScrollListener.PagingNumber = ViewModel.PublicationsNumber;
            // Requests another page only until an empty page has set IsLoaded. IsLoadMore is set
            // before the call so the listener stays quiet and the binding appends the result.
            endlessScrollListener.LoadMoreEvent += (sender, e) =>
            {
                if (!IsLoaded)
                {
                    _adapter.IsLoadMore = true;
                    ViewModel.LoadMorePublications();
                }
            };
            _recyclerView.AddOnScrollListener(endlessScrollListener);

            #endregion
            LabelNoData.Text = AppResources.EmptyList;
        }

        protected override void SetBindings()
        {
            // Runs whenever the view model's publication list changes and rebuilds the adapter's
            // collection from it.
            this.SetBinding(() => ViewModel.Publications).WhenSourceChanges(() =>
            {
                // The empty-list label shows when the list is null or empty, and it is updated
                // even while the screen is paused.
                LabelNoData.Visibility = ViewModel.Publications != null && ViewModel.Publications.Count > 0 ? ViewStates.Gone : ViewStates.Visible;

                // While the screen is paused, the list is left untouched unless a load-more page
                // arrives; the empty label above is still updated.
                if (_isNavigated && !_adapter.IsLoadMore)
                    return;
                if (ViewModel.Publications != null)
                {
                    // A new collection is assigned, not the old one changed, so the adapter setter
                    // rebuilds the view types. For example, 10 rows shown plus a 10-item page
                    // gives 20 rows.
                    SmartCollection<NewPromotion> publications = new SmartCollection<NewPromotion>();
                    if (_adapter.IsLoadMore)
                    {
                        publications.AddRange(_adapter.Publications);
                        publications.AddRange(ViewModel.Publications);
                        // An empty load-more page marks the end of the data, and no further pages
                        // are requested.
                        if (ViewModel.Publications.Count == 0)
                        {
                            IsLoaded = true;
                        }
                    }
                    else
                    {
                        publications.AddRange(ViewModel.Publications);
                    }
                    _adapter.Publications = publications;
                    _adapter.NotifyDataSetChanged();
                    // Clearing the flag lets the scroll listener fire again. When the view model's
                    // list is null this block is skipped and IsLoadMore keeps its value.
                    _adapter.IsLoadMore = false;
                }
            }).AttachTo(_bindings);
        }
        public override void OnResume()
        {
            base.OnResume();
            _isNavigated = false;
        }
        public override void OnPause()
        {
            _isNavigated = true;
            base.OnPause();
        }

        /// <summary>
        /// Raises LoadMoreEvent when the last adapter row has scrolled into view, provided at least
        /// PagingNumber rows are loaded.
        /// </summary>
        private class EndlessScrollListener : RecyclerView.OnScrollListener
        {
            private readonly LinearLayoutManager LayoutManager;
            private readonly PublicationsAdapter _adapter;

            public event EventHandler LoadMoreEvent;

            /// <summary>
            /// Default page size, used when the caller does not set one.
            /// </summary>
            public int PagingNumber { get; set; } = 9;

            public EndlessScrollListener(LinearLayoutManager layoutManager, PublicationsAdapter adapter)
            {
                LayoutManager = layoutManager;
                _adapter = adapter;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);

                // ChildCount is the number of row views currently laid out, which approximates the
                // visible rows.
                var visibleItemCount = recyclerView.ChildCount;
                var totalItemCount = recyclerView.GetAdapter().ItemCount;
                var firstVisibleItem = LayoutManager.FindFirstVisibleItemPosition();

                // No event is raised while a load-more request is still pending.
                if (_adapter.IsLoadMore)
                    return;

                // Here both counts come from the same adapter, so the test reduces to
                // totalItemCount >= PagingNumber. Example: with PagingNumber 9, 9 rows, 5 children
                // and a first visible row of 4, 9 >= 9 and 5 + 4 >= 9, so the event fires. With
                // only 6 rows it never fires.
                var minimumCount = Math.Max(_adapter.ItemCount, PagingNumber);
                if (totalItemCount >= minimumCount && visibleItemCount + firstVisibleItem >= totalItemCount)
                {
                    LoadMoreEvent?.Invoke(this, null);
                }
            }
        }
    }

    /// <summary>
    /// Container screen that places a renewals list in flContent under a header with a back button
    /// and a notification bell.
    /// </summary>
    internal class RenewalsContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        protected override int LayoutResource => Resource.Layout.renewals_container_fragment;

        /// <summary>
        /// Extends the base load so that, after base.LoadData, the renewals are fetched through
        /// GetMyRenewalsCommand.
        /// </summary>
        class RenewalsFragment : MyRenewalsFragment
        {
            protected override void LoadData(object arg)
            {
                base.LoadData(arg);
                ViewModel.GetMyRenewalsCommand.Execute(null);
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            RenewalsFragment renewalsFragment = new RenewalsFragment();
            // Replace swaps out any fragment already in flContent. Commit schedules the
            // transaction rather than running it immediately.
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.flContent, renewalsFragment)
                .Commit();

            HeaderView.AddBackButton(Navigator);
            HeaderView.IsAddNotificationBell = true;
        }
    }
}
