// Stands in for android.webkit.WebView. The stand-in device has no browser engine: LoadUrl fetches
// the page over HTTP (nothing is rendered), tells its client the page started, each server
// redirect (which the client may take over) and the page finished or failed, and keeps the
// history of the pages loaded.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        private static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private readonly List<string> _history = new List<string>();
        private int _current = -1;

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

        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();

        public WebChromeClient WebChromeClient { get; private set; }

        public WebSettings Settings { get; } = new WebSettings();

        public bool IsDestroyed { get; private set; }

        public string Url => _current >= 0 ? _history[_current] : null;

        public bool CanGoBack() => _current > 0;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void LoadUrl(string url)
        {
            _history.RemoveRange(_current + 1, _history.Count - _current - 1);
            _history.Add(url);
            _current = _history.Count - 1;
            Load(url);
        }

        public void GoBack()
        {
            if (CanGoBack())
            {
                Load(_history[--_current]);
            }
        }

        public void GoForward()
        {
            if (_current < _history.Count - 1)
            {
                Load(_history[++_current]);
            }
        }

        public void ClearHistory()
        {
            if (_current >= 0)
            {
                _history.RemoveRange(0, _current);
                _current = 0;
            }
        }

        public void Destroy() => IsDestroyed = true;

        private void Load(string url)
        {
            WebViewClient.OnPageStarted(this, url, null);
            Task.Run(async () =>
            {
                try
                {
                    for (var hops = 0; hops < 10; hops++)
                    {
                        var request = new WebResourceRequest(Android.Net.Uri.Parse(url));
                        if (await OnUi(() => WebViewClient.ShouldInterceptRequest(this, request)) != null)
                        {
                            break;
                        }

                        using (var response = await _http.GetAsync(url))
                        {
                            var location = response.Headers.Location;
                            if ((int)response.StatusCode / 100 != 3 || location == null)
                            {
                                break;
                            }

                            url = new Uri(new Uri(url), location).ToString();
                            var redirect = new WebResourceRequest(Android.Net.Uri.Parse(url));
                            if (await OnUi(() => WebViewClient.ShouldOverrideUrlLoading(this, redirect)))
                            {
                                return;
                            }
                        }
                    }

                    await OnUi(() =>
                    {
                        WebViewClient.OnPageFinished(this, url);
                        return true;
                    });
                }
                catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is TaskCanceledException)
                {
                    await OnUi(() =>
                    {
                        WebViewClient.OnReceivedError(this, new WebResourceRequest(Android.Net.Uri.Parse(url)), new WebResourceError(e.Message));
                        return true;
                    });
                }
            });
        }

        private Task<T> OnUi<T>(Func<T> work)
        {
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try
                {
                    done.SetResult(work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        private class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
        {
            public WebResourceRequest(Android.Net.Uri url)
            {
                Url = url;
            }

            public Android.Net.Uri Url { get; }

            public string Method => "GET";

            public bool IsForMainFrame => true;
        }
    }
}
