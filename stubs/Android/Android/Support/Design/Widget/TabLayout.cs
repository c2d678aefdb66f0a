// Stands in for the design library's TabLayout: a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public class TabLayout : FrameLayout
    {
        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
