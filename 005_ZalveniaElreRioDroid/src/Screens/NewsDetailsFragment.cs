/*
 * Shows one news or promotion item with its comments, and forwards user actions to
 * NewsDetailsViewModel. LoadData hands the item to UpdateData, which copies it into the view
 * model, fills the text and image views, and switches which views are visible based on the item
 * type. OnCreatedView wires header items, buttons and the comment input to view model commands,
 * then builds the comment adapter and list. SetBindings mirrors view model properties onto the
 * views. Comment paging works through the adapter's IsLoadingMore flag: the scroll listener sets
 * it before asking for more, and the NewsPostComments binding clears it once the list changes.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Support.V4.Text;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels;
using Zalvenia.ElreRio.Droid.Screens.NewsDetails;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using FFImageLoading;
using FFImageLoading.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsDetailsFragment : BaseFragmentWithDynamicHeader<CommonHeader, NewsDetailsViewModel>
    {
        /// <summary>
        /// Created in SetupCommentAdapter; shared by the RecyclerView, the endless scroll listener
        /// and the NewsPostComments binding.
        /// </summary>
        private NewsDetailsCommentsAdapter _commentAdapter;
        /// <summary>
        /// Created in OnCreatedView. ShowImagesFullScreen fills its ImageData before each viewer
        /// launch.
        /// </summary>
        private ImageViewerMenuItemAdapter _imageViewerAdapter;

        private IImageViewer _imageViewer;
        /// <summary>
        /// Resolved through the service locator on first access and cached. MenuAdapter is attached
        /// only at that moment, so the first access must come after OnCreatedView has created
        /// _imageViewerAdapter.
        /// </summary>
        private IImageViewer ImageViewer
        {
            get
            {
                if (_imageViewer == null)
                {
                    _imageViewer = ServiceLocator.Current.GetInstance<IImageViewer>();
                    _imageViewer.MenuAdapter = _imageViewerAdapter;
                }
                return _imageViewer;
            }
        }

        protected override int LayoutResource => Resource.Layout.NewsDetails;

        /// <summary>
        /// Only a non-null argument triggers an update. UpdateData reads its fields without a null
        /// check, so the argument must be a NewPromotion.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            if (arg != null)
            {
                UpdateData(arg as NewPromotion);
                // Comments are requested after UpdateData has assigned ViewModel.NewPromotion,
                // because UpdateData sets that property before its first await.
                ViewModel.GetNewsPostCommentsFromServer(true, null);
            }
        }

        /// <summary>
        /// Being async void, this runs synchronously up to the first image await, so the view model
        /// and text views are filled at once. The visibility switching below runs only after both
        /// image loads finish or one of them throws.
        /// </summary>
        private async void UpdateData(NewPromotion news)
        {
            ViewModel.NewPromotion = news;
            ViewModel.IsPinned = news.Pinned;

            TitleTextView.Text = news.Title;
            LinkTextView.Text = news.Link;

            if (news.Description != null)
            {
                // Legacy HTML mode turns the description markup into styled spans. When
                // Description is null, whatever text the view already held stays.
                ISpanned formatText = HtmlCompat.FromHtml(news.Description, HtmlCompat.FromHtmlModeLegacy);
                ContentTextView.TextFormatted = formatText;
            }

            try
            {
                // The screen width in pixels is the downsample target, so the decoded bitmap is no
                // wider than the display.
                var displayMetrics = new Android.Util.DisplayMetrics();
                (BaseActivity.Instance as Android.App.Activity).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                await ImageService.Instance.LoadUrl(news.ImageUrl).DownSample(displayMetrics.WidthPixels).IntoAsync(ImageImageView);
                // The same URL is loaded again into the user-post image view, and only after the
                // first load completes. An exception from either load clears only ImageImageView.
                await ImageService.Instance.LoadUrl(news.ImageUrl).DownSample(displayMetrics.WidthPixels).IntoAsync(ImageMyPostImageView);
            }
            catch (Exception)
            {
                ImageImageView.SetImageBitmap(null);
            }


            // User posts hide the action buttons, the link and the image card, and show the
            // standalone post image instead. Every other type does the reverse.
            if (news.Type == NewsType.UserPosts)
            {
                ActionButtonsArea.Visibility = ViewStates.Gone;
                LinkTextView.Visibility = ViewStates.Gone;
                ImageCardView.Visibility = ViewStates.Gone;
                ImageMyPostImageView.Visibility = ViewStates.Visible;
            }
            else
            {
                ActionButtonsArea.Visibility = ViewStates.Visible;
                LinkTextView.Visibility = ViewStates.Visible;
                ImageCardView.Visibility = ViewStates.Visible;
                ImageMyPostImageView.Visibility = ViewStates.Gone;
            }

            // The booking button appears only when the item has a non-empty booking id. Its click
            // handler captures that id and passes it to GoToBookingDetails.
            if (string.IsNullOrEmpty(news.BookingId))
            {
                BtnGoToBookingDetails.Visibility = ViewStates.Gone;
            }
            else
            {
                BtnGoToBookingDetails.Visibility = ViewStates.Visible;
                BtnGoToBookingDetails.Click += (sender, e) => { ViewModel.GoToBookingDetails.Execute(news.BookingId); };
            }

            // The comment input area is shown only for items flagged as commentable.
            NewsDetailsCommentInputAreaView.Visibility = news.Commentable ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            TabBarHidden = true;

            // The adapter has to exist before the ImageViewer property is first read, because that
            // getter attaches it exactly once.
            _imageViewerAdapter = new ImageViewerMenuItemAdapter();
            _imageViewerAdapter.Context = Context;

            HeaderView.AddBackButton(Navigator);

            // A notification-item click in the header also navigates back, through the view
            // model's GoBackCommand.
            HeaderView.OnNotificationItemClicked = () =>
            {
                ViewModel.GoBackCommand.Execute(null);
            };

            // A single image button on the right of the header opens post editing.
            List<ZalveniaHeaderItem> items = new List<ZalveniaHeaderItem>();
            items.Add(ZalveniaHeaderItem.CreateImageButton(HeaderView.Context, Resource.Drawable.menu, () =>
            {
                ViewModel.GoEditPostCommand.Execute(null);

            }));
            HeaderView.SetRightItems(items);

            // The link, title and content views all run the same NavigateToExternalCommand.
            LinkTextView.Click += (sender, e) => { ViewModel.NavigateToExternalCommand.Execute(null); };

            InterestedCheckBox.Click += (sender, e) => { ViewModel.InterestNews(); };

            ShareButton.Click += OnShareButtonClick;

            // The pin button and the favourites button both call PinNews, differing only in the
            // first argument (true here, false below).
            PinBtn.Click += (s, e) => { ViewModel.PinNews(true, true); };

            ImageImageView.Click += (sender, e) => ShowImagesFullScreen();
            ImageMyPostImageView.Click += (sender, e) => ShowImagesFullScreen();

            TitleTextView.Click += (sender, e) => { ViewModel.NavigateToExternalCommand.Execute(null); };
            ContentTextView.Click += (sender, e) => { ViewModel.NavigateToExternalCommand.Execute(null); };

            BtnShowInterested.Click += (sender, e) => ViewModel.InterestNews();
            BtnAddToFavourites.Click += (sender, e) => ViewModel.PinNews(false, true);

            // The adapter must be created first, since the RecyclerView setup installs it and
            // passes it to the scroll listener.
            SetupCommentAdapter();
            SetupCommentRecyclerView();

            PostButton.Click += (sender, e) => AddComment();
            // The post button's text colour and its send icon tint both use the configured
            // MainColor1 hex value.
            PostButton.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            var drawable = Context.GetDrawable(Resource.Drawable.send);
            drawable.SetTint(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            PostButton.SetBackgroundDrawable(drawable);

            // The post button is enabled only while the input holds text. AddComment repeats the
            // empty check anyway.
            CommentEditText.TextChanged += (sender, e) => { PostButton.Enabled = !string.IsNullOrEmpty(CommentEditText.Text); };

            // The user-post image starts hidden. UpdateData shows it again for user posts.
            ImageMyPostImageView.Visibility = ViewStates.Gone;

            BtnGoToBookingDetails.Text = AppResources.GoToBookingDetails;
        }

        private void OnShareButtonClick(object sender, EventArgs e)
        {
            ViewModel.ShareCommand.Execute(null);
        }

        private void SetupCommentAdapter()
        {
            _commentAdapter = new NewsDetailsCommentsAdapter();
            // The adapter gets a reference to the view model's comment collection at this moment.
            // Later updates reach the list only through NotifyDataSetChanged in the binding.
            _commentAdapter.Comments = ViewModel.NewsPostComments;
        }

        private void SetupCommentRecyclerView()
        {
            CommentsRecyclerView.SetAdapter(_commentAdapter);

            // The layout is vertical and not reversed, so index 0 is the top row.
            var _linearManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            CommentsRecyclerView.SetLayoutManager(_linearManager);

            this.SetupRecyclerViewScrollListener(_linearManager);
        }

        private void SetupRecyclerViewScrollListener(LinearLayoutManager _linearManager)
        {
            var scrollListener = new EndlessScrollListener(_linearManager, _commentAdapter);
            // The paging size is copied from the view model once, when the listener is created.
            scrollListener.PagingNumber = this.ViewModel.NewsPostCommentsPagingNumber;
            scrollListener.LoadMoreEvent += (object sender, EventArgs e) =>
            {
                // When all comments are loaded, scrolling to the end does nothing. Otherwise
                // IsLoadingMore is set before the request, which stops OnScrolled from firing
                // again until the comments binding clears the flag.
                if (!this.ViewModel.IsAllNewsPostCommentsLoaded)
                {
                    this._commentAdapter.IsLoadingMore = true;
                    this.ViewModel.LoadMoreComments();
                }
            };
            CommentsRecyclerView.AddOnScrollListener(scrollListener);
        }

        protected override void SetBindings()
        {
            // The checkbox state follows Interested, and the interested button text turns white
            // when interested and black otherwise.
            this.SetBinding(() => this.ViewModel.Interested).WhenSourceChanges(() =>
            {
                InterestedCheckBox.Checked = ViewModel.Interested;
                BtnShowInterested.SetTextColor(ViewModel.Interested ? Color.White : Color.Black);
            }).AttachTo(_bindings);

            this.SetBinding(() => this.ViewModel.IsPinned).WhenSourceChanges(() =>
            {
                if (ViewModel.IsPinned)
                {
                    // The star icon shows the pinned or unpinned state; it is updated from
                    // UpdateData and from every IsPinned change.
                    PinBtn.SetImageResource(Resource.Drawable.ic_pinned_starkred);
                }
                else
                {
                    PinBtn.SetImageResource(Resource.Drawable.ic_unpinned_starkred);
                }
            }).AttachTo(_bindings);

            this.SetBinding(() => this.ViewModel.InterestedString).WhenSourceChanges(() =>
            {
                // For vendor-created items the label is always replaced, even with null. For any
                // other creator, a null string leaves the current label in place.
                if (ViewModel.CreatedByType == NewsCreatedByType.ByVendor)
                {
                    InterestedCheckBox.Text = ViewModel.InterestedString;
                }
                else if (ViewModel.InterestedString != null)
                {
                    InterestedCheckBox.Text = ViewModel.InterestedString;
                }
            }).AttachTo(_bindings);

            // The checkbox and the interested button are hidden or shown together.
            this.SetBinding(() => this.ViewModel.InterestedHidden).WhenSourceChanges(() =>
            {
                if (!ViewModel.InterestedHidden)
                {
                    InterestedCheckBox.Visibility = ViewStates.Visible;
                    BtnShowInterested.Visibility = ViewStates.Visible;
                }
                else
                {
                    InterestedCheckBox.Visibility = ViewStates.Gone;
                    BtnShowInterested.Visibility = ViewStates.Gone;
                }
            }).AttachTo(_bindings);

            this.SetBinding(() => this.ViewModel.InterestedEnable).WhenSourceChanges(() =>
            {
                InterestedCheckBox.Enabled = ViewModel.InterestedEnable;
                BtnShowInterested.Enabled = ViewModel.InterestedEnable;
            }).AttachTo(_bindings);

            // An empty or null string leaves the button's current text unchanged.
            this.SetBinding(() => this.ViewModel.IamInterestedString).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ViewModel.IamInterestedString))
                {
                    BtnShowInterested.Text = ViewModel.IamInterestedString;
                }
            }).AttachTo(_bindings);

            this.SetBinding(() => this.ViewModel.NewsPostComments).WhenSourceChanges(() =>
            {
                // The work is posted to the UI thread, because this change notification may arrive
                // off it. Clearing IsLoadingMore here lets the scroll listener request the next
                // page.
                BaseActivity.Instance.RunOnUiThread(() =>
                {
                    if (ViewModel.NewsPostComments != null)
                    {
                        _commentAdapter.NotifyDataSetChanged();
                        _commentAdapter.IsLoadingMore = false;
                    }
                });
            }).AttachTo(_bindings);
        }

        private void AddComment()
        {
            // An empty input is ignored, which covers calls made while the button is enabled but
            // the text was cleared.
            if (string.IsNullOrEmpty(CommentEditText.Text))
                return;

            HideKeyboard();

            // The callback clears the input and scrolls toward the comments only when the server
            // returns a non-empty comment id. Otherwise the typed text stays for another attempt.
            ViewModel.AddComment(CommentEditText.Text, (commentId) =>
            {
                if (!string.IsNullOrEmpty(commentId))
                {
                    CommentEditText.Text = string.Empty;
                    this.ScrollToCommentsPosition(0);
                }
            });
        }

        /// <summary>
        /// Raises LoadMoreEvent when the user scrolls to the last loaded comment and the list holds
        /// at least one full page.
        /// </summary>
        protected class EndlessScrollListener : RecyclerView.OnScrollListener
        {
            public event EventHandler LoadMoreEvent;

            private readonly LinearLayoutManager LayoutManager;
            private readonly NewsDetailsCommentsAdapter _adapter;
            /// <summary>
            /// Defaults to 5 when the fragment does not overwrite it.
            /// </summary>
            public int PagingNumber { get; set; } = 5;

            public EndlessScrollListener(LinearLayoutManager layoutManager, NewsDetailsCommentsAdapter adapter)
            {
                this.LayoutManager = layoutManager;
                this._adapter = adapter;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);

                // ChildCount is the number of rows currently attached, which is roughly the number
                // on screen.
                var visibleItemCount = recyclerView.ChildCount;
                var totalItemCount = recyclerView.GetAdapter().ItemCount;
                var firstVisibleItemPosition = LayoutManager.FindFirstVisibleItemPosition();

                if (!this._adapter.IsLoadingMore)
                {
                    // Here the recycler's adapter is _adapter, so the first test reduces to "total
                    // is at least PagingNumber". For example, with PagingNumber 5: 3 comments
                    // never trigger. With 10 comments, first visible position 6 and 4 visible
                    // rows, 6 + 4 = 10 ≥ 10 fires the event.
                    if (totalItemCount >= (_adapter.ItemCount >= PagingNumber ? _adapter.ItemCount : PagingNumber) && (visibleItemCount + firstVisibleItemPosition) >= totalItemCount)
                    {
                        this.LoadMoreEvent?.Invoke(this, null);
                    }
                }
            }
        }

        private void ScrollToCommentsPosition(int index = 0)
        {
            // Scrolls the outer scroll view smoothly to half of the RecyclerView's top offset
            // inside it. The index argument is not used in the calculation.
            this.NewsDetailNestedScrollView.SmoothScrollTo(0, CommentsRecyclerView.Top / 2);
        }

        byte[] GetBytesFromUrl(string url)
        {
            WebClient webClient = new WebClient();
            // The current user's access token is sent as a bearer Authorization header.
            // DownloadData blocks until the whole body arrives, so callers run this off the UI
            // thread.
            webClient.Headers.Add(HttpRequestHeader.Authorization, $"bearer {AppData.Instance.User.AccessToken}");
            return webClient.DownloadData(url);
        }

        /// <summary>
        /// Called from image click handlers; the download in GetBytesFromUrl runs on a background
        /// thread and the viewer opens on the UI thread once it completes.
        /// </summary>
        private async void ShowImagesFullScreen()
        {
            // Exactly one image is shown, starting at index 0. The downloaded bytes go both into
            // the viewer model list and into the menu adapter's ImageData.
            var images = new List<Dorveza.Droid.Views.ImageViewer.Model>();
            var imageUrl = ViewModel.NewPromotion.ImageUrl;
            byte[] imageBytes = await Task.Run(() => GetBytesFromUrl(imageUrl));
            images.Add(new ImageDataModel { ImageData = imageBytes });

            var imageData = new List<byte[]>();
            imageData.Add(imageBytes);
            _imageViewerAdapter.ImageData = imageData;

            // Reading ImageViewer here creates the viewer on first use and attaches the menu
            // adapter whose ImageData was just replaced.
            ImageViewer.Show(images, 0, null);
        }

        #region UI Code

        /// <summary>
        /// Each view property looks up its view by id on first access and caches it in the backing
        /// field, so later reads skip FindViewById.
        /// </summary>
        protected ImageViewAsync ImageImageView => _imageImageView ?? (_imageImageView = FindViewById<ImageViewAsync>(Resource.Id.image));
        private ImageViewAsync _imageImageView;

        protected AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.news_title));
        private AppCompatTextView _titleTextView;

        protected AppCompatTextView ContentTextView => _contentTextView ?? (_contentTextView = FindViewById<AppCompatTextView>(Resource.Id.news_content));
        private AppCompatTextView _contentTextView;

        /// <summary>
        /// This view is found by the ContactUs id but serves as the item's link text.
        /// </summary>
        protected AppCompatTextView LinkTextView => _linkTextView ?? (_linkTextView = FindViewById<AppCompatTextView>(Resource.Id.ContactUs));
        private AppCompatTextView _linkTextView;

        public CheckBox InterestedCheckBox => _interestedCheckBox ?? (_interestedCheckBox = FindViewById<CheckBox>(Resource.Id.cbInterested));
        private CheckBox _interestedCheckBox;

        public AppCompatImageButton PinBtn => _pinBtn ?? (_pinBtn = FindViewById<AppCompatImageButton>(Resource.Id.pinBtn));
        private AppCompatImageButton _pinBtn;

        public Button ShareButton => _btnShare ?? (_btnShare = FindViewById<Button>(Resource.Id.btnShare));
        private Button _btnShare;

        public Button BtnShowInterested => _btnShowInterested ?? (_btnShowInterested = FindViewById<Button>(Resource.Id.btnShowInterested));
        private Button _btnShowInterested;

        public Button BtnAddToFavourites => _btnAddToFavourites ?? (_btnAddToFavourites = FindViewById<Button>(Resource.Id.btnAddToFavourites));
        private Button _btnAddToFavourites;

        /// <summary>
        /// The booking details button is found by the btnBackToDealDetails id.
        /// </summary>
        public Button BtnGoToBookingDetails => _btnGoToBookingDetails ?? (_btnGoToBookingDetails = FindViewById<Button>(Resource.Id.btnBackToDealDetails));
        private Button _btnGoToBookingDetails;

        public RecyclerView CommentsRecyclerView => _commentsRecyclerView ?? (_commentsRecyclerView = FindViewById<RecyclerView>(Resource.Id.commentsRecyclerView));
        private RecyclerView _commentsRecyclerView;

        private AppCompatEditText CommentEditText => _commentEditText ?? (_commentEditText = FindViewById<AppCompatEditText>(Resource.Id.commentEditText));
        private AppCompatEditText _commentEditText;

        private AppCompatButton PostButton => _postButton ?? (_postButton = FindViewById<AppCompatButton>(Resource.Id.postButton));
        private AppCompatButton _postButton;

        public LinearLayout ActionButtonsArea => _actionButtonsArea ?? (_actionButtonsArea = FindViewById<LinearLayout>(Resource.Id.actionButtonsArea));
        private LinearLayout _actionButtonsArea;

        public CardView ImageCardView => _imageCardView ?? (_imageCardView = FindViewById<CardView>(Resource.Id.newsImageCardView));
        private CardView _imageCardView;

        protected ImageViewAsync ImageMyPostImageView => _imageMyPostImageView ?? (_imageMyPostImageView = FindViewById<ImageViewAsync>(Resource.Id.imageMyPost));
        private ImageViewAsync _imageMyPostImageView;

        /// <summary>
        /// The outer scroll container that ScrollToCommentsPosition scrolls after a comment is
        /// posted.
        /// </summary>
        public NestedScrollView NewsDetailNestedScrollView => _newsDetailNestedScrollView ?? (_newsDetailNestedScrollView = FindViewById<NestedScrollView>(Resource.Id.news_detail_scroll_view));
        private NestedScrollView _newsDetailNestedScrollView;
        /// <summary>
        /// Shown or hidden in UpdateData according to the item's Commentable flag.
        /// </summary>
        public LinearLayout NewsDetailsCommentInputAreaView => _newsDetailsCommentInputAreaView ?? (_newsDetailsCommentInputAreaView = FindViewById<LinearLayout>(Resource.Id.newsDetailsCommentInputAreaView));
        private LinearLayout _newsDetailsCommentInputAreaView;
        #endregion
    }
}
