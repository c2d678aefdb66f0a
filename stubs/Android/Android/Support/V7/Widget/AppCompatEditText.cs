// Stands in for the support library's AppCompatEditText: a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
