// Stands in for the support library's AppCompatRadioButton: a view of the app's layouts; nothing is drawn.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context)
        {
        }

        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatRadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
