// Stands in for the support library's NestedScrollView: a scrolling frame; nothing is drawn, so it keeps where it is scrolled to.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V4.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }
}
