// Stands in for the support library's Toolbar: a title (android:title or app:title of its layout
// element), a navigation button with its click listener, and a menu of items.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        private Menu _menu;
        private View.IOnClickListener _navigationOnClickListener;

        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Title = (attrs as XmlAttributeSet)?.Resolved("title") ?? (attrs as XmlAttributeSet)?.Resolved("android:title");
        }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Title { get; set; }

        public IMenu Menu => _menu ?? (_menu = new Menu(Context));

        public void SetNavigationOnClickListener(View.IOnClickListener listener) => _navigationOnClickListener = listener;

        /// <summary>
        /// A tap on the navigation button.
        /// </summary>
        internal bool PerformNavigationClick()
        {
            _navigationOnClickListener?.OnClick(this);
            return _navigationOnClickListener != null;
        }
    }
}
