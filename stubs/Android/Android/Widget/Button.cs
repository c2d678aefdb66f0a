// Stands in for android.widget.Button: clickable, as its default style makes it on Android (the
// stand-in's constructors pass 0 for that style); a style attribute that the caller names is not
// looked up, so it gives no style, as on Android for an attribute the theme does not set.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = defStyleAttr == 0;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
