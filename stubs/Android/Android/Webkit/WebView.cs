// Stands in for android.webkit.WebView. The stand-in device has no browser engine: LoadUrl fetches
// the page over HTTP (the extra headers given go with the first request) and tells its client, in
// Android's order, of each server redirect (which the client may take over, ending the load), then
// the page started and finished (or failed) at the address it ended at; it keeps the history of the
// pages loaded, and shows a page as one line of text, its address and its title (else its text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        private static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private readonly List<string> _history = new List<string>();
        private int _current = -1;
        private TextView _page;
        private int _loads;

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

        public void LoadUrl(string url) => Load(url, -1);

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Load(url, -1, additionalHttpHeaders);

        public void GoBack()
        {
            if (CanGoBack())
            {
                Load(_history[_current - 1], _current - 1);
            }
        }

        public void GoForward()
        {
            if (_current < _history.Count - 1)
            {
                Load(_history[_current + 1], _current + 1);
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

        /// <summary>
        /// Fetches the page, following redirects (each one the client may take over), then tells
        /// the client the page started and finished at the address it ended at, which becomes the
        /// history entry at the index (-1: a new entry after the current one). A later load
        /// cancels one not yet shown. The extra headers go with the first request only.
        /// </summary>
        private void Load(string url, int index, IDictionary<string, string> headers = null)
        {
            var load = ++_loads;
            Task.Run(async () =>
            {
                string page;
                string error = null;
                try
                {
                    for (var hops = 0; ; hops++)
                    {
                        var request = new WebResourceRequest(Android.Net.Uri.Parse(url));
                        var local = await OnUi(() => WebViewClient.ShouldInterceptRequest(this, request));
                        if (local != null)
                        {
                            page = await new StreamReader(local.Data).ReadToEndAsync();
                            break;
                        }

                        using (var get = new HttpRequestMessage(HttpMethod.Get, url))
                        using (var response = await _http.SendAsync(Headed(get, hops == 0 ? headers : null)))
                        {
                            var location = response.Headers.Location;
                            if ((int)response.StatusCode / 100 != 3 || location == null || hops == 20)
                            {
                                page = await response.Content.ReadAsStringAsync();
                                page = page.Length == 0 && !response.IsSuccessStatusCode ? "HTTP ERROR " + (int)response.StatusCode : page;
                                break;
                            }

                            url = new Uri(new Uri(url), location).ToString();
                            var redirect = new WebResourceRequest(Android.Net.Uri.Parse(url));
                            if (await OnUi(() => load != _loads || WebViewClient.ShouldOverrideUrlLoading(this, redirect)))
                            {
                                return;
                            }
                        }
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is TaskCanceledException)
                {
                    page = null;
                    error = e.Message;
                }

                await OnUi(() =>
                {
                    if (IsDestroyed || load != _loads)
                    {
                        return false;
                    }

                    if (index < 0)
                    {
                        _history.RemoveRange(_current + 1, _history.Count - _current - 1);
                        _history.Add(url);
                        _current = _history.Count - 1;
                    }
                    else
                    {
                        _current = index;
                        _history[index] = url;
                    }

                    WebViewClient.OnPageStarted(this, url, null);
                    Show(url, page ?? error);
                    if (error != null)
                    {
                        WebViewClient.OnReceivedError(this, new WebResourceRequest(Android.Net.Uri.Parse(url)), new WebResourceError(error));
                    }

                    WebViewClient.OnPageFinished(this, url);
                    return true;
                });
            });
        }

        /// <summary>
        /// The page as the device shows it: one line of its address and its title, else its text.
        /// </summary>
        private void Show(string url, string page)
        {
            var title = Regex.Match(page, "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            var text = title.Length > 0 ? title : Regex.Replace(Regex.Replace(page, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " ");
            text = WebUtility.HtmlDecode(Regex.Replace(text, "\\s+", " ")).Trim();
            if (_page?.Parent != this)
            {
                _page = new TextView(Context);
                AddView(_page);
            }

            _page.Text = url + " | " + (text.Length > 200 ? text.Substring(0, 200) + "..." : text);
        }

        /// <summary>
        /// The request with the headers added (none when null).
        /// </summary>
        private static HttpRequestMessage Headed(HttpRequestMessage request, IDictionary<string, string> headers)
        {
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return request;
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
