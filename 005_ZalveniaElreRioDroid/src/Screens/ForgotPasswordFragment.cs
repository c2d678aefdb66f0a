/*
 * Shows the view model's reset-password page in a WebView, under a header whose button navigates
 * back. After the view is created, InitControls enables JavaScript and attaches a web client whose
 * page-finished and error events hide the progress bar, and InitEvent wires the header button.
 * LoadData then shows the progress bar and loads the URL, but only when the URL is non-empty and
 * passes URLUtil.IsValidUrl.
 */
using Android.OS;
using Android.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Xamarin.Essentials;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ForgotPasswordFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, ForgotPasswordViewModel>
    {
        private WebView _myWebView;
        private ProgressBar _progressBar;

        /// <summary>
        /// The first access looks the view up in the inflated layout and caches it, so it must not
        /// be read before the layout exists.
        /// </summary>
        protected WebView WebView => _myWebView ?? (_myWebView = FindViewById<WebView>(Resource.Id.webView));

        protected ProgressBar ProgressView => _progressBar ?? (_progressBar = FindViewById<ProgressBar>(Resource.Id.progressView));

        protected override int LayoutResource { get { return Resource.Layout.ForgotPasswordLayout; } }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
            InitEvent();
        }

        protected override void SetBindings()
        {
        }

        protected override void RemoveBindings()
        {
            base.RemoveBindings();
            // Hides the spinner when bindings are removed, so a load still in progress does not
            // leave it showing.
            ProgressView.Visibility = ViewStates.Gone;
        }

        private void InitControls()
        {
            HeaderView.Title = AppResources.ForgotPasswordHeader;

            WebView.Settings.JavaScriptEnabled = true;

            var basewebview = new BaseWebviewClient();
            basewebview.OnWebPageFinished += Content_OnWebPageFinished;
            basewebview.OnWedReceivedError += Content_OnWedReceivedError;

            // The page-finished and error handlers above are the only code that hides the progress
            // bar, so they must be attached through this client before LoadData shows the bar.
            WebView.SetWebViewClient(basewebview);
        }

        private void Content_OnWedReceivedError()
        {
            ProgressView.Visibility = ViewStates.Gone;
        }

        private void Content_OnWebPageFinished()
        {
            ProgressView.Visibility = ViewStates.Gone;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // An empty or malformed URL skips loading, so the page stays blank and the progress
            // bar is never shown.
            if (CheckUrlAvailable(ViewModel.ServiceResetPasswordURL))
            {
                ProgressView.Visibility = ViewStates.Visible;
                WebView.LoadUrl(ViewModel.ServiceResetPasswordURL);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            WebView?.Release();
        }

        private bool CheckUrlAvailable(string url)
        {
            return !string.IsNullOrEmpty(url) && URLUtil.IsValidUrl(url);
        }

        private void InitEvent()
        {
            HeaderView.OnItemButtonClicked += (sender,e) =>
            {
                Navigator.GoBack();
            };
        }
    }
}
