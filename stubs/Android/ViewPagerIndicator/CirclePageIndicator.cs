// Stands in for ViewPagerIndicator's CirclePageIndicator (a library not served here): a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace ViewPagerIndicator
{
    public class CirclePageIndicator : View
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
    }
}
