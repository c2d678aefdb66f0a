// Stands in for the design library's CoordinatorLayout: a frame whose children's behaviours react
// to each other (nothing moves here).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public class CoordinatorLayout : FrameLayout
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
