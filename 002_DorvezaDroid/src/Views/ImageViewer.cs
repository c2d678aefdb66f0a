/*
 * Shows a full-screen, title-less dialog that pages through a list of Model items, each of which
 * draws its own image, with a close button and a popup menu. Show stores the models, a start
 * position and a close callback, then shows the dialog. OnCreateView wires the buttons and the
 * pager, OnViewCreated fills the pager adapter, and OnStart moves to the start position clamped
 * into range. The page being viewed is kept in _currentPosition, and Hide passes it to the close
 * callback. Menu labels, clicks and any runtime permission they need are delegated to MenuAdapter.
 * OnRequestPermissionsResult completes a click that had to wait for a grant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using ImageViews.Photo;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace Dorveza.Droid.Views
{
    public partial class ImageViewer : AppCompatDialogFragment, IImageViewer, Dorveza.Core.Interfaces.Views.IImageViewer<ImageViewer.Model>, PopupMenu.IOnMenuItemClickListener, PopupMenu.IOnDismissListener
    {
        private const string ImageViewerDialog = "ImageViewerDialog";
        /// <summary>
        /// Used in OnRequestPermissionsResult. XOR flips bit 16 of the request code before the
        /// adapter sees it, so 0x10003 becomes 3 and 3 becomes 0x10003.
        /// </summary>
        private const int RequestCodeReverter = 0x10000;

        /// <summary>
        /// Set by Show; OnPageSelected records pages only while it is true.
        /// </summary>
        private bool _isShowing;
        /// <summary>
        /// Index of the menu item whose click is waiting for a permission grant; set in
        /// OnMenuItemClick and read in OnRequestPermissionsResult.
        /// </summary>
        private int? _selectedMenuItemPosition;
        private Action<int> _onClosed;
        private int _currentPosition;
        /// <summary>
        /// Enumerated again on each Count and ElementAt call by the viewer and its pager adapter.
        /// </summary>
        private IEnumerable<Model> _models;

        private ImagesPagerAdapter _adapter;
        private ViewPager _viewPager;
        private AppCompatImageButton _closeImageButton;
        private AppCompatImageButton _menuImageButton;
        private PopupMenu _popupMenu;
        private MenuItemAdapter _menuAdapter;

        public bool IsVisible { get; set; }
        /// <summary>
        /// Setting the adapter after the popup exists adds its items to that popup at once. Before
        /// that, GetPopupMenu picks the adapter up when it first builds the popup.
        /// </summary>
        public MenuItemAdapter MenuAdapter
        {
            get => _menuAdapter;
            set
            {
                _menuAdapter = value;
                if (_popupMenu != null)
                {
                    UpdatePopupMenuAdapter(_popupMenu, _menuAdapter);
                }
            }
        }

        /// <summary>
        /// _currentPosition follows the page selected while the viewer is showing, so closing it
        /// reports the page last viewed.
        /// </summary>
        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            if (_isShowing)
            {
                _currentPosition = e.Position;
            }
        }

        private void OnCloseImageButtonClick(object sender, EventArgs e)
        {
            Hide();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ImageViewer, container, false);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.imagesViewPager);
            _closeImageButton = view.FindViewById<AppCompatImageButton>(Resource.Id.imagesCloseImageButton);
            _menuImageButton = view.FindViewById<AppCompatImageButton>(Resource.Id.imagesMenuImageButton);
            InitEvents();
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Loading waits for the view because LoadData attaches the adapter to the _viewPager
            // found in OnCreateView.
            LoadData();
        }

        private void InitEvents()
        {
            _closeImageButton.Click += OnCloseImageButtonClick;
            _viewPager.PageSelected += OnPageSelected;
            _menuImageButton.Click += OnMenuImageButtonClick;
        }

        private void OnMenuImageButtonClick(object sender, EventArgs e)
        {
            GetPopupMenu().Show();
        }

        private PopupMenu GetPopupMenu()
        {
            // Built once per showing and then reused. OnDismiss disposes it, so the next showing
            // builds it again from the current MenuAdapter.
            if (_popupMenu == null)
            {
                _popupMenu = new PopupMenu(Context, _menuImageButton);
                if (MenuAdapter != null)
                {
                    UpdatePopupMenuAdapter(_popupMenu, MenuAdapter);
                }
            }
            return _popupMenu;
        }

        private void UpdatePopupMenuAdapter(PopupMenu popupMenu, MenuItemAdapter adapter)
        {
            var menuItems = adapter.GetMenuItems();
            if (menuItems != null)
            {
                for (int position = 0; position < menuItems.Length; position++)
                {
                    var menuItem = menuItems[position];
                    // Item id and order are both the index into GetMenuItems, so item.Order maps
                    // back to that label; for example, the third label gets order 2.
                    popupMenu.Menu.Add(Menu.None, position, position, menuItem);
                }
            }

            // The listeners are set even when the adapter returns no items.
            popupMenu.SetOnMenuItemClickListener(this);
            popupMenu.SetOnDismissListener(this);
        }

        public void Show(IEnumerable<Model> models, int position = 0, Action<int> onClosed = null)
        {
            // Null or empty lists return without showing, so the viewer does not open with zero
            // pages.
            if (models == null || models.Count() == 0) return;
            _models = models;
            _onClosed = onClosed;
            _currentPosition = position;
            _isShowing = true;
            // Shown on the support fragment manager of BaseActivity.Instance, which therefore has
            // to be a FragmentActivity.
            Show(((FragmentActivity)BaseActivity.Instance).SupportFragmentManager, ImageViewerDialog);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // A plain dialog with no title bar, a white background and a window that fills the
            // screen in both directions.
            var dialog = new Dialog(Activity);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.ImageViewer);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.White));
            dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            return dialog;
        }

        private void LoadData()
        {
            // The adapter is created once and reused. Each load assigns the current models and
            // refreshes, which also clears its cached page views.
            if (_adapter == null)
            {
                _adapter = new ImagesPagerAdapter(Activity);
            }

            _adapter.Models = _models;
            _adapter.NotifyDataSetChanged();
            _viewPager.Adapter = _adapter;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Clamps the stored position into the list: with 5 models, 7 selects page 4 and -2
            // selects page 0. false skips the scroll animation.
            if (_currentPosition < 0)
                _viewPager.SetCurrentItem(0, false);
            else if (_currentPosition > _models.Count() - 1)
                _viewPager.SetCurrentItem(_models.Count() - 1, false);
            else
                _viewPager.SetCurrentItem(_currentPosition, false);
        }

        public void Hide(Action<int> onClosed = null)
        {
            // A callback passed here replaces the one given to Show. Only one of them runs, with
            // the last recorded page, and then the dialog is dismissed.
            if (onClosed != null)
            {
                onClosed(_currentPosition);
            }
            else if (_onClosed != null)
            {
                _onClosed(_currentPosition);
            }
            Dismiss();
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            if (MenuAdapter != null)
            {
                // The adapter receives the menu index from item.Order and the page that is
                // currently showing.
                if (MenuAdapter.HasRuntimePermissionForItem(item.Order))
                {
                    MenuAdapter.OnMenuItemClick(item.Order, _viewPager.CurrentItem);
                }
                else
                {
                    // Remembered so that OnRequestPermissionsResult can replay the click once the
                    // adapter reports the permission as granted.
                    _selectedMenuItemPosition = item.Order;
                    MenuAdapter.RequestRuntimePermisstionForItem(this, item.Order);
                }
            }
            // Returns true so the click counts as handled.
            return true;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // A null MenuAdapter yields null, which counts as not granted. The click is replayed
            // only when the permission is granted and a menu item is waiting.
            var isRuntimePermissionGranted = MenuAdapter?.IsRuntimePermissionGranted(requestCode ^ RequestCodeReverter, permissions, grantResults);
            if (isRuntimePermissionGranted.GetValueOrDefault() && _selectedMenuItemPosition.HasValue)
            {
                // The replay uses the page showing at this moment.
                MenuAdapter.OnMenuItemClick(_selectedMenuItemPosition.Value, _viewPager.CurrentItem);
            }
        }

        public void OnDismiss(PopupMenu menu)
        {
        }


        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            if (_popupMenu != null)
            {
                // Releasing the popup here is what makes GetPopupMenu build a fresh one on the
                // next showing.
                _popupMenu.Dispose();
                _popupMenu = null;
            }
        }
    }

    public partial class ImageViewer
    {
        abstract public class Model
        {
            abstract public void SetImage(FFImageLoading.Views.ImageViewAsync imageView, Action onCompleted = null);
        }

        /// <summary>
        /// Pager adapter that keeps one view per model; each view is created on first request and
        /// stays in the container until the data set changes.
        /// </summary>
        private class ImagesPagerAdapter : PagerAdapter
        {
            public IEnumerable<Model> Models { get; set; }
            public override int Count
            {
                get
                {
                    var models = Models;
                    // A null model list counts as zero pages.
                    return models == null ? 0 : models.Count();
                }
            }

            private ImageViewerItem[] _imageItems;
            private Context _context;

            public ImagesPagerAdapter(Context context)
            {
                _context = context;
            }

            /// <summary>
            /// Detaches every cached view through RemoveFromSupperView and replaces the cache with
            /// an empty array sized to the current Count. InstantiateItem then builds fresh views
            /// for the new models.
            /// </summary>
            public override void NotifyDataSetChanged()
            {
                if (_imageItems != null)
                {
                    foreach (var item in _imageItems)
                    {
                        if (item != null)
                            item.RemoveFromSupperView();
                    }
                }

                _imageItems = new ImageViewerItem[Count];
                base.NotifyDataSetChanged();
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                // The object returned by InstantiateItem is the page view itself, so comparing
                // references is enough.
                return view == @object;
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                ImageViewerItem imageItem;
                // A cached view is returned without being added again; it is still in the
                // container because DestroyItem does not remove views.
                if (_imageItems[position] == null)
                {
                    imageItem = GetContentViewAt(position);
                    container.AddView(imageItem);
                    _imageItems[position] = imageItem;
                }
                else
                {
                    imageItem = _imageItems[position];
                }

                return imageItem;
            }

            private ImageViewerItem GetContentViewAt(int position)
            {
                ImageViewerItem item = new ImageViewerItem(_context);
                item.LoadData(Models.ElementAt(position));
                return item;
            }

            public override int GetItemPosition(Java.Lang.Object @object)
            {
                // PositionNone makes the pager treat every page as changed on each refresh, so it
                // asks for all of them again through InstantiateItem.
                return PositionNone;
            }

            /// <summary>
            /// Leaves the view attached, so pages scrolled out of sight keep their loaded image.
            /// Only NotifyDataSetChanged removes them.
            /// </summary>
            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {

            }
        }

        /// <summary>
        /// One page: an image view with a PhotoViewAttacher, plus a progress bar that shows while
        /// the model loads its image.
        /// </summary>
        private class ImageViewerItem : FrameLayout
        {
            private PhotoViewAttacher _attacher;
            private FFImageLoading.Views.ImageViewAsync _imageView;
            /// <summary>
            /// Looked up in the inflated layout on first access and then reused; LoadingView works
            /// the same way.
            /// </summary>
            private FFImageLoading.Views.ImageViewAsync ImageView
            {
                get
                {
                    if (_imageView == null)
                    {
                        _imageView = FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imageViewerItemImageView);
                    }
                    return _imageView;
                }
            }

            private ProgressBar _loadingView;
            private ProgressBar LoadingView
            {
                get
                {
                    if (_loadingView == null)
                    {
                        _loadingView = FindViewById<ProgressBar>(Resource.Id.imageViewerItemLoading);
                    }
                    return _loadingView;
                }
            }

            public ImageViewerItem(Context context) : base(context)
            {
                Initialize();
            }

            private void Initialize()
            {
                // Inflates the item layout into this frame first, so the image view the attacher
                // is given can be found.
                Inflate(Context, Resource.Layout.ImageViewerItem, this);
                _attacher = new PhotoViewAttacher(ImageView);
            }

            public void LoadData(Model model)
            {
                // The spinner stays visible until the model invokes the completion action. That
                // action refreshes the attacher for the new image and hides the spinner.
                LoadingView.Visibility = ViewStates.Visible;
                model.SetImage(ImageView, () =>
                {
                    _attacher.Update();
                    LoadingView.Visibility = ViewStates.Gone;
                });
            }
        }
    }

    public partial class ImageViewer
    {
        /// <summary>
        /// Pager that can be locked: while IsLocked is true it neither intercepts nor handles
        /// touches, so swiping between pages stops.
        /// </summary>
        private class ViewPager : Android.Support.V4.View.ViewPager
        {
            public bool IsLocked { get; set; }

            /// <summary>
            /// Constructor used when the runtime wraps an existing Java instance.
            /// </summary>
            public ViewPager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
                IsLocked = false;
            }

            public ViewPager(Context context) : base(context)
            {
                IsLocked = false;
            }

            /// <summary>
            /// Constructor used when the pager is inflated from layout XML with attributes.
            /// </summary>
            public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                IsLocked = false;
            }

            public override bool OnInterceptTouchEvent(MotionEvent ev)
            {
                try
                {
                    // An exception from the base intercept counts as not intercepting, so the
                    // touch passes on to the child view.
                    return !IsLocked && base.OnInterceptTouchEvent(ev);
                }
                catch (Exception) { return false; }
            }

            public override bool OnTouchEvent(MotionEvent ev)
            {
                return !IsLocked && base.OnTouchEvent(ev);
            }

            public void ToggleLock()
            {
                IsLocked = !IsLocked;
            }
        }
    }
}
