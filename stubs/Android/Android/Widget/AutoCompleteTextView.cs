// Stands in for android.widget.AutoCompleteTextView: a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
