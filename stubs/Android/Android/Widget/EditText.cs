// Stands in for android.widget.EditText: clickable, as its default style makes it on Android, so a
// tap on it stays with it (the stand-in's constructors pass 0 for that style); a style attribute
// that the caller names is not looked up, so it gives no style, as on Android for an attribute the
// theme does not set.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = defStyleAttr == 0;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
