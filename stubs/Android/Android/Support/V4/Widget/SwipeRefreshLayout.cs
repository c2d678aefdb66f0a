// Stands in for the support library's SwipeRefreshLayout: a pull-to-refresh container that keeps
// whether its indicator is on. The stand-in device has no pull gesture, so Refresh is never told.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        public int[] ColorSchemeColors { get; private set; }

        public void SetColorSchemeColors(params int[] colors) => ColorSchemeColors = colors;
    }
}
