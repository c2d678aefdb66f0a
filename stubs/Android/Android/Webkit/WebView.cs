// Stands in for android.webkit.WebView; the stand-in device has no browser engine, so it keeps
// its client and history list and loads nothing.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebViewClient WebViewClient { get; private set; }

        public bool IsDestroyed { get; private set; }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void ClearHistory()
        {
        }

        public void Destroy() => IsDestroyed = true;
    }
}
