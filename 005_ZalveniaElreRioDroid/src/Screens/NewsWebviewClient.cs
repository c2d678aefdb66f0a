/*
 * Lets the page's owner handle a URL through a callback before the WebView loads it; any URL the
 * callback does not claim loads as usual.
 */
using System;
using Android.Net;
using Android.Webkit;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsWebviewClient : BaseWebviewClient
    {
        /// <summary>
        /// Only the setter is public. The callback returns true when it has handled the URL.
        /// </summary>
        public Func<Android.Net.Uri, WebView, bool> HandleCustomScheme{ private get;set;}
        public string BaseUrl { get; set; }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // With no callback set, the result is false and the WebView loads the URL itself.
            var isHandled = HandleCustomScheme?.Invoke(request.Url, view) ?? false;

            if (isHandled)
                return true;
            
            return false;
        }
    }
}
