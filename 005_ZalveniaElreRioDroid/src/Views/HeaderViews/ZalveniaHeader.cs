/*
 * Base layout for app headers: a percent-relative layout that inflates a content layout chosen by
 * the subclass, places it below the status bar, and can add rows of item views on the left and
 * right. Subclasses supply the layout id and may change the minimum height, top margin and width
 * mode. These virtual members are read from the base constructor, before subclass constructors
 * run. OnMeasure forces the header to an exact height of content-or-minimum plus the status bar
 * margin, and the item rows use that same minimum as their size. AddNotificationBell builds the
 * right-hand bell item when that feature is on.
 */
using Android.Content;
using Android.OS;
using Android.Support.Percent;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Screens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    public abstract class ZalveniaHeader : PercentRelativeLayout
    {
        /// <summary>
        /// Minimum header height in dp; DefaultHeight converts it to pixels.
        /// </summary>
        private const int DefaultMinHeight = 46;
        private const float ItemMargin = 0;
        /// <summary>
        /// Exclusive upper bound for the random starting view id used by the item rows.
        /// </summary>
        private const int MaxRandomNumber = 1000;

        public abstract int ContentResourceId { get; }
        public View ContentView { get; private set; }
        private IMainTab _mainTab;
        public IMainTab MainTab
        {
            get
            {
                // Resolved from the service locator on first access and cached afterwards.
                return _mainTab ?? (_mainTab = ServiceLocator.Current.GetInstance<IMainTab>());
            }
        }

        public Action OnNotificationItemClicked { get; set; }

        private bool _isAddNotificationBell;
        public bool IsAddNotificationBell
        {
            get
            {
                return this._isAddNotificationBell;
            }
            set
            {
                this._isAddNotificationBell = value;

                // Setting true adds the bell every time it is set; setting false only clears the
                // flag and does not remove a bell already shown.
                if (value == true)
                {
                    AddNotificationBell();
                }
            }
        }

        protected virtual int DefaultHeight
        {
            get
            {
                // Recomputed on every access, so it follows any MinHeight override.
                return (int)UnitConverter.ConvertDpToPx(Android.App.Application.Context, MinHeight);
            }
        }

        protected virtual int MinHeight
        {
            get
            {
                return DefaultMinHeight;
            }
        }

        protected virtual int ContentMarginTop
        {
            get
            {
                // On API 19 and later the content is pushed down by the status bar height; earlier
                // versions get no margin.
                if ((int)Build.VERSION.SdkInt >= 19)
                {
                    return GetStatusBarHeight();
                }
                else
                {
                    return 0;
                }
            }
        }

        public virtual ContentWidthType ContentWidthType
        {
            get
            {
                return ContentWidthType.WrapContent;
            }
        }

        protected ZalveniaHeader(Context context)
            : base(context)
        {
            Initialize();
        }

        protected ZalveniaHeader(Context context, IAttributeSet attr)
            : base(context, attr)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Inflated without a parent and then added, so the XML root's layout params are not
            // applied; SetContentViewLayoutParams sets them right after.
            ContentView = Inflate(this.Context, ContentResourceId, null);
            this.AddView(ContentView);

            SetContentViewLayoutParams();
        }

        private void SetContentViewLayoutParams()
        {
            PercentRelativeLayout.LayoutParams layoutParams = null;

            // WrapContent centres the content horizontally, while MatchParent spans the full
            // width.
            switch (this.ContentWidthType)
            {
                case ContentWidthType.WrapContent:
                    layoutParams = new PercentRelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                    layoutParams.AddRule(LayoutRules.CenterHorizontal);
                    break;
                case ContentWidthType.MatchParent:
                    layoutParams = new PercentRelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                    break;
            }

            layoutParams.TopMargin = this.ContentMarginTop;
            ContentView.LayoutParameters = layoutParams;
        }

        private int GetStatusBarHeight()
        {
            // get statusbar height
            int result = 0;
            // Looks up the platform's own status_bar_height dimension; a lookup that finds nothing
            // returns 0, and the height then stays 0.
            int resourceId = this.Context.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = this.Context.Resources.GetDimensionPixelSize(resourceId);
            }

            return result;
        }

        /// <summary>
        /// Example: with a default height of 138 px and content measuring 100 px, the content is
        /// stretched to 138 px; adding a 72 px status bar margin gives a header measured at exactly
        /// 210 px.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Measure ContentView
            MeasureChild(ContentView, widthMeasureSpec, heightMeasureSpec);
            int contentMeasureHeight = ContentView.MeasuredHeight;

            // Decide content height
            int measureHeight = 0;
            if (DefaultHeight > contentMeasureHeight)
            {
                measureHeight = DefaultHeight;
                // Writing the height into the content's layout params makes the base layout pass
                // give the content the same height that was used here.
                ContentView.LayoutParameters.Height = DefaultHeight;
            }
            else
            {
                measureHeight = contentMeasureHeight;
            }
            measureHeight += ContentMarginTop;

            // Override measure height
            var measureSpec = View.MeasureSpec.MakeMeasureSpec(measureHeight, MeasureSpecMode.Exactly);
            // An Exactly spec makes the base layout take this height, whatever height spec the
            // parent passed.
            base.OnMeasure(widthMeasureSpec, measureSpec);
        }

        IEnumerable<ZalveniaHeaderItem> _leftItems;
        /// <summary>
        /// Replaces any previous left row. Items are added from the left edge in order, and each
        /// later item is placed to the right of the previous one by id, so ids are assigned
        /// consecutively before any rule refers to them.
        /// </summary>
        public virtual void SetLeftItems(IEnumerable<ZalveniaHeaderItem> items)
        {
            ClearLeftItems();

            _leftItems = items;

            int itemHeight = DefaultHeight;
            int itemMargin = (int)UnitConverter.ConvertDpToPx(this.Context, ItemMargin);
            int topMargin = itemMargin + ContentMarginTop;
            // Seeded with the current millisecond; the row's ids run from startId to startId plus
            // the count minus one.
            int startId = new Random(DateTime.Now.Millisecond).Next(MaxRandomNumber);

            // Count and ElementAt enumerate items again on each pass, so the sequence must yield
            // the same items each time it is enumerated.
            for (int i = 0; i < items.Count(); i++)
            {
                var item = items.ElementAt(i);
                item.Id = startId + i;

                var layoutParams = new PercentRelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                this.AddView(item);

                if (i == 0)
                {
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.CenterVertical);
                    layoutParams.SetMargins(itemMargin, topMargin, 0, 0);
                }
                else
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    // Refers to the id given to the previous item on the prior pass of the loop.
                    layoutParams.AddRule(LayoutRules.RightOf, item.Id - 1);
                    layoutParams.SetMargins(0, topMargin, 0, 0);
                }

                item.LayoutParameters = layoutParams;
                // Each item is at least as wide and as tall as the header's default height.
                item.SetMinimumWidth(itemHeight);
                item.SetMinimumHeight(itemHeight);
            }
        }

        /// <summary>
        /// Removes and disposes each left item, so those items must not be reused after clearing.
        /// Does nothing when no row is set.
        /// </summary>
        public void ClearLeftItems()
        {
            if (_leftItems == null)
                return;

            for (int i = 0; i < _leftItems.Count(); i++)
            {
                var item = _leftItems.ElementAt(i);
                this.RemoveView(item);
                item.Dispose();
            }

            _leftItems = null;
        }

        IEnumerable<ZalveniaHeaderItem> _rightItems;
        /// <summary>
        /// Mirror of SetLeftItems, starting at the right edge, with each further item placed to the
        /// left of the previous one. A single item keeps its own id, since no other item refers to
        /// it.
        /// </summary>
        public virtual void SetRightItems(IEnumerable<ZalveniaHeaderItem> items)
        {
            ClearRightItems();

            _rightItems = items;

            int itemHeight = DefaultHeight;
            int itemMargin = (int)UnitConverter.ConvertDpToPx(this.Context, ItemMargin);
            int topMargin = itemMargin + ContentMarginTop;
            int startId = new Random(DateTime.Now.Millisecond).Next(MaxRandomNumber);

            var itemCount = items.Count();
            for (int i = 0; i < itemCount; i++)
            {
                var item = items.ElementAt(i);

                if (itemCount > 1)
                {
                    item.Id = startId + i;
                }

                this.AddView(item);

                var layoutParams = new PercentRelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

                if (i == 0)
                {
                    layoutParams.AddRule(LayoutRules.AlignParentRight);
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.SetMargins(0, topMargin, itemMargin, 0);
                }
                else
                {
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.LeftOf, item.Id - 1);
                    layoutParams.SetMargins(0, topMargin, 0, 0);
                }

                item.LayoutParameters = layoutParams;
                item.SetMinimumWidth(itemHeight);
                item.SetMinimumHeight(itemHeight);
            }
        }

        /// <summary>
        /// Removes the right items from the layout without disposing them, unlike ClearLeftItems.
        /// </summary>
        public void ClearRightItems()
        {
            if (_rightItems == null)
                return;

            for (int i = 0; i < _rightItems.Count(); i++)
            {
                var item = _rightItems.ElementAt(i);
                this.RemoveView(item);
            }

            _rightItems = null;
        }

        /// <summary>
        /// Does nothing when the notification feature is off. Otherwise it registers a new
        /// NotificationView with the notification manager. Its click action first raises
        /// OnNotificationItemClicked and then navigates to the notification list when a navigator
        /// is registered. The view then becomes the only right-side item, replacing any earlier
        /// right items.
        /// </summary>
        public void AddNotificationBell()
        {
            if(App.Instance.Configs.IsFeatureEnabled(FeatureConstant.Notification))
            {
                var notificationView = new Zalvenia.ElreRio.Droid.Views.NotificationView(base.Context);
                Core.Managers.NotificationManager.Instance.RegisterItem(notificationView, new Action(() => {
                    this.OnNotificationItemClicked?.Invoke();

                    var navigator = ServiceLocator.Current.GetInstance<INavigator>();
                    if (navigator != null)
                        navigator.NavigateTo((int)ScreenKey.NotificationList);
                }));

                var headerItem = ZalveniaHeaderItem.Create(base.Context, notificationView, notificationView.OnClicked);

                // Adds 6 dp of horizontal padding on each side of the bell.
                var leftRightPadding = (int)UnitConverter.ConvertDpToPx(Android.App.Application.Context, 6f);
                headerItem.SetPadding(leftRightPadding, 0, leftRightPadding, 0);

                SetRightItems(
                    new[] { headerItem });
            }
        }
    }
}
