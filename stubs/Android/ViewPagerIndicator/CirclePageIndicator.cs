// Stands in for ViewPagerIndicator's CirclePageIndicator (a library not served here): a row of
// dots for a ViewPager's pages (nothing is drawn); it follows the pager's current page and hands
// the pager's page changes on to its own listener.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Support.V4.View;
using Android.Views;

namespace ViewPagerIndicator
{
    public class CirclePageIndicator : View, ViewPager.IOnPageChangeListener
    {
        public CirclePageIndicator(Context context) : base(context)
        {
        }

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CirclePageIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;

        public int CurrentItem { get; private set; }

        /// <summary>
        /// The library replaces the pager's sole page-change listener; this stub adds itself beside
        /// any others.
        /// </summary>
        public void SetViewPager(ViewPager view)
        {
            if (view.Adapter == null)
            {
                throw new Java.Lang.IllegalStateException("ViewPager does not have adapter instance.");
            }

            _viewPager?.RemoveOnPageChangeListener(this);
            _viewPager = view;
            _viewPager.AddOnPageChangeListener(this);
            CurrentItem = view.CurrentItem;
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => _listener = listener;

        public void OnPageScrollStateChanged(int state) => _listener?.OnPageScrollStateChanged(state);

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) => _listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

        /// <summary>
        /// Unless snapping, the library moves the dot here only while scrolling is idle; this stub
        /// always does.
        /// </summary>
        public void OnPageSelected(int position)
        {
            CurrentItem = position;
            _listener?.OnPageSelected(position);
        }
    }
}
