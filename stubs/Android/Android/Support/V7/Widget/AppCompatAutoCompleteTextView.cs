// Stands in for the support library's AppCompatAutoCompleteTextView: a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class AppCompatAutoCompleteTextView : AutoCompleteTextView
    {
        public AppCompatAutoCompleteTextView(Context context) : base(context)
        {
        }

        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
