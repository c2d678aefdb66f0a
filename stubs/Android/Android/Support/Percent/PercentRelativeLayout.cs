// Stands in for the percent support library's PercentRelativeLayout: a RelativeLayout whose
// children may be sized in percent (nothing is laid out here).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Percent
{
    public class PercentRelativeLayout : RelativeLayout
    {
        public PercentRelativeLayout(Context context) : base(context)
        {
        }

        public PercentRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PercentRelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected PercentRelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : RelativeLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Reads only the RelativeLayout attributes; the library's constructor also parses the
            /// percent attributes, such as layout_widthPercent, into its percent layout info.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }
}
