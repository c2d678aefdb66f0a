/*
 * Three web-view screens built on WebViewFragmentWithHeader with a CommonHeader. The first hides
 * its header and loads a page from its constructor URL and/or the load argument. The second keeps
 * the header with a back button and loads the page given as the load argument. The third opens the
 * SingPassConfig QR code page and watches each finished page load for the configured redirect,
 * whose code and state query values it hands to the sign-in view model.
 */
using Android.Views;
using Zalvenia.ElreRio.Core.Configs;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class ExternalPageFragment : WebViewFragmentWithHeader<CommonHeader, DummyViewModel>
    {
        private string _url;
        public ExternalPageFragment(string url)
        {
            _url = url;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // An empty or null constructor URL is skipped, so the page can come from the load
            // argument alone.
            if (!string.IsNullOrEmpty(_url))
            {
                LoadUrl(_url);
            }

            // When both a constructor URL and an argument are present, both are loaded in turn:
            // first the constructor URL, then the argument's ToString() value.
            if (arg != null)
            {
                LoadUrl(arg.ToString());
            }
        }

        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Visibility = ViewStates.Gone;
        }
    }

    class ExternalHeaderPageFragment : WebViewFragmentWithHeader<CommonHeader, BaseWithAnalyticsViewModel>
    {
        private string _url;
        public ExternalHeaderPageFragment(string url)
        {
            _url = url;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Only the load argument decides the page here; a null argument loads nothing.
            if (arg != null)
            {
                DetectQueryParamsInUrl(arg as string);
                LoadUrl(arg.ToString());
            }
        }

        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
        }

        private void DetectQueryParamsInUrl(string url)
        {
            var uri = Android.Net.Uri.Parse(url);
            var queryParams = uri.QueryParameterNames;
            if (queryParams == null || queryParams.Count == 0)
            {
                return;
            }

            foreach (var param in queryParams)
            {
                var value = uri.GetQueryParameter(param);
            }
        }
    }

    class SingPassPageFragment : WebViewFragmentWithHeader<CommonHeader, SignInViewModel>
    {
        protected override void SetBindings()
        {
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
            // The finish callback is attached before the first LoadUrl, so the QR code page's own
            // finish already goes through OnWebPageFinished.
            childFragment.OnPageFinished = OnWebPageFinished;
            LoadUrl(SingPassConfig.QRCodeUrl);
        }

        private void OnWebPageFinished(string url)
        {
            // Each condition must hold: for example, a URL that starts with the redirect but has
            // only "code=" and no "state=" is ignored, and nothing is sent to the view model.
            if (!string.IsNullOrEmpty(url)
                && url.StartsWith(SingPassConfig.RedirectUrl, System.StringComparison.InvariantCulture)
                && url.Contains("code=")
                && url.Contains("state="))
            {
                var uri = Android.Net.Uri.Parse(url);
                var code = uri.GetQueryParameter("code");
                var state = uri.GetQueryParameter("state");

                ViewModel.SignInWithSingPass(code, state);
            }
        }
    }
}
