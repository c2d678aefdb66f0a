/*
 * Hosts an in-app WebView for the GrabPay binding page and watches for its return to a fixed
 * callback address. LoadData opens the URL given as its argument, and InAppBrowserWebClient
 * intercepts navigations to the callback prefix and hands that URL to OnLoadCompleted. The
 * delegate extracts the code value and passes it to ViewModel.SaveGrabPayCodeCommand, or sends the
 * user to the external page screen when no usable code is found. OnViewCreated must have set up
 * the WebView before LoadData runs, since LoadData uses _webView directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using Java.Net;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Screens;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class BindingGrabPayFragment : BaseFragmentWithDynamicHeader<CommonHeader, BindingGrabPayViewModel>, ISubTabPage
    {
        private WebView _webView;

        public Action<string, string> OnTokenReceiveHandler;

        public BindingGrabPayFragment()
        {
        }

        protected override int LayoutResource => Resource.Layout.FragmentBindingGrabPay;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Initialize();

            var headerItemBackButton = ZalveniaHeaderItem.CreateImageButton(Activity,
                                                                         Resource.Drawable.back_button,
                                                                         new Action(Navigator.GoBack),
                                                                         null);
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem> { headerItemBackButton });
        }

        private void Initialize()
        {
            _webView = FindViewById<WebView>(Resource.Id.webview);
            InitWebView();
        }

        private void InitWebView()
        {
            _webView.Settings.BlockNetworkImage = false;
            // JavaScript and DOM storage are turned on for the loaded page, mixed content uses
            // compatibility mode, and pinch zoom works while the on-screen zoom buttons stay
            // hidden.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.DomStorageEnabled    = true;
            _webView.Settings.MixedContentMode     = MixedContentHandling.CompatibilityMode;
            _webView.Settings.BuiltInZoomControls  = true;
            _webView.Settings.DisplayZoomControls = false;

            _webView.SetWebChromeClient(new WebChromeClient());

            // OnLoadCompleted is raised only from ShouldOverrideUrlLoading, so this code sees
            // callback navigations, not finished page loads.
            _webView.SetWebViewClient(new InAppBrowserWebClient()
            {
                OnLoadCompleted = url =>
                                  {
                                      if (url.ToString().StartsWith("https://access.insurer-portal.example/Portal/GrabPay/Callback"))
                                      {
                                          var strCallback = url.ToString();
                                          if (strCallback.Contains("code="))
                                          {
                                              // Example: for a callback ending in
                                              // "?code=abc&state=x", the substring from "code=" is
                                              // "code=abc&state=x", splitting on '&' gives
                                              // "code=abc" first, and removing "code=" leaves
                                              // "abc".
                                              var splitUrl = url.ToString().Substring(strCallback.IndexOf("code=", StringComparison.Ordinal)).Split('&');

                                              var code = splitUrl[0].Replace("code=", string.Empty);

                                              if (!string.IsNullOrWhiteSpace(code))
                                              {
                                                  ViewModel.SaveGrabPayCodeCommand.Execute(code);
                                              }
                                              else
                                              {
                                                  // A blank code is reported to App Center with the
                                                  // full callback URL attached, so the failing
                                                  // redirect is visible in the error report; then the
                                                  // user goes to the external page screen.
                                                  var trackErrorEvent = new Dictionary<string, string>
                                                                        {
                                                                            {"CallbackUrl", strCallback}
                                                                        };

                                                  Crashes.TrackError(new Exception("GrabPay callback error"), trackErrorEvent);

                                                  Navigator.NavigateTo((int)ScreenKey.ExternalPage);
                                              }
                                          }
                                          else
                                          {
                                              // A callback with no code= parameter goes straight
                                              // to the external page screen and reports nothing.
                                              Navigator.NavigateTo((int)ScreenKey.ExternalPage);
                                          }
                                      }
                                  }
            }); ;
        }

        /// <summary>
        /// A null argument loads nothing; any other value is loaded through its ToString.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (arg != null)
            {
                _webView.LoadUrl(arg.ToString());
            }
        }

        public void OnLoadData()
        {
        }

        public void OnVisible()
        {
        }

        protected override void SetBindings()
        {
        }
    }

    public class InAppBrowserWebClient : WebViewClient
    {
        public Action<string> OnLoadCompleted;

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
        }

        /// <summary>
        /// Returning true stops the WebView from requesting the callback URL itself; if
        /// OnLoadCompleted is null, the callback is dropped with no further action.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            if (request.Url.ToString().StartsWith("https://access.insurer-portal.example/Portal/GrabPay/Callback"))
            {
                OnLoadCompleted?.Invoke(request.Url.ToString());
                return true;
            }
            
            return base.ShouldOverrideUrlLoading(view, request);
        }

        /// <summary>
        /// Any certificate error cancels the request instead of proceeding, so such a page is not
        /// shown.
        /// </summary>
        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            handler.Cancel();
        }
    }
}
