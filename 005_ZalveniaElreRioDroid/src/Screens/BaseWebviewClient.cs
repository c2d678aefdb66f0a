using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V7.App;
using Android.Webkit;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Droid.Implementations;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class BaseWebviewClient : WebViewClient
    {
        #region Events

        public event Action OnWebPageFinished;

        public event Action OnWebPageStarted;

        public event Action OnWedReceivedError;

        public event Action<IWebResourceRequest> OnInterceptRequest;
        #endregion Events

        #region Properties

        /// <summary>
        /// Set-only hook. Returning true claims the URL, so no further scheme checks run and the
        /// WebView does not load it. When left null, it counts as not handled.
        /// </summary>
        public Func<Android.Net.Uri, WebView, bool> HandleSingPassScheme { private get; set; }

        #endregion Properties

        public BaseWebviewClient()
        {
        }

        #region Override methods

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            OnWebPageStarted?.Invoke();
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            OnWebPageFinished?.Invoke();
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
            OnWedReceivedError?.Invoke();
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            bool handled = HandleSingPassScheme?.Invoke(request.Url, view) ?? false;
            if (handled)
            {
                return true;
            }

            if (request != null)
            {
                var phoneLinkPrefix = "tel:";
                string url = request.Url.ToString();
                if (url.StartsWith(phoneLinkPrefix, StringComparison.InvariantCulture))
                {
                    string phoneNumber = url.Replace("//", "").Substring(phoneLinkPrefix.Length);

                    // Asks before dialing. The Call button opens the dialer with the number
                    // through ActionDial, which does not place the call itself.
                    AlertDialog dialog = new AlertDialog.Builder(view.Context)
                            .SetMessage("Call to " + phoneNumber + "?")
                            .SetPositiveButton("Call", (sender, e) =>
                            {
                                var uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
                                Intent callIntent = new Intent(Intent.ActionDial, uri);
                                BaseActivity.Instance.StartActivity(callIntent);
                            })
                            .Create();
                    dialog.Show();
                    return true;
                }

                if (url.StartsWith("whatsapp://", StringComparison.CurrentCulture))
                {
                    //example: whatsapp://send?phone=<number>&text=abc
                    var param = url.Substring((url.IndexOf("?", StringComparison.InvariantCulture) + 1)).Split('&');
                    // Only the first query parameter is read, and the message is sent empty. For
                    // example, 'phone=123&text=abc' yields '123'. With no '?', IndexOf gives -1,
                    // so the whole URL is split.
                    var phoneNo = param[0].Replace("phone=", string.Empty);

                    var whatsAppService = new WhatsAppService();
                    whatsAppService.Send(new WhatsAppDataModel { PhoneNumber = phoneNo, Message = "" });
                    return true;
                }

                if (url.StartsWith("fb://", StringComparison.CurrentCulture))
                {
                    try
                    {
                        BaseActivity.Instance.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                    }
                    catch (ActivityNotFoundException)
                    {
                        Toast.MakeText(BaseActivity.Instance, "Facebook app not installed", ToastLength.Short).Show();
                    }

                    return true;
                }
            }

            return base.ShouldOverrideUrlLoading(view, request);
        }

        public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
        {
            // WebView calls this off the UI thread, so subscribers run there too. The request is
            // only observed, and the default response is returned.
            OnInterceptRequest?.Invoke(request);
            return base.ShouldInterceptRequest(view, request);
        }

        #endregion Override methods
    }
}
