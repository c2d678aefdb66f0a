/*
 * A ViewPager that ignores all touch input, so pages change only through code. Both touch
 * overrides return false, so the pager never intercepts gestures from its children and never
 * consumes touches itself.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;

using Android.Support.V4.View;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class InswipeableViewPager : ViewPager
    {
        public InswipeableViewPager(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
        public InswipeableViewPager(Context context) : base(context)
        {
        }

        public InswipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            return false;
        }
    }
}
