/*
 * Hosts web content in a WebView with a back button, a progress bar and page callbacks. A generic
 * subclass adds a lazily created view model and bindings tied to the fragment lifecycle. The plain
 * fragment remembers the URL and headers passed to LoadUrl. When its view is created, it
 * configures the WebView, picks a page client from the URL and loads any remembered URL. Client
 * events drive the progress bar, the back button and the OnPageStarted and OnPageFinished
 * callbacks. The generic fragment registers view-model messages in OnCreate, binds on resume,
 * unbinds on pause and drops its view model on detach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Configs;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Web fragment with a view model that is created on first access and with bindings that exist
    /// only between OnResume and OnPause.
    /// </summary>
    public abstract class WebViewFragment<TViewModel> : WebViewFragment where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Guards the second check in SetBindingsIfNeed so SetBindings runs once per bound period.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Bindings created by SetBindings are added here so RemoveBindings can detach them all on
        /// pause.
        /// </summary>
        protected readonly List<Binding> _bindings = new List<Binding>();

        /// <summary>
        /// True from the first SetBindings after a resume until RemoveBindings clears it.
        /// </summary>
        private bool _isBound;
        protected TViewModel _viewModel;

        public TViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    // A new instance uses a public parameterless view-model constructor when one
                    // exists and the service locator otherwise. Any other instance always asks the
                    // service locator.
                    if (IsCreatedAsANewInstance)
                    {
                        // An empty Type array makes GetConstructor look for a public parameterless
                        // instance constructor; null means there is none.
                        var types = new Type[0];
                        var noParamsCtor = typeof(TViewModel).GetConstructor(types);
                        if (noParamsCtor != null)
                        {
                            var ctor = noParamsCtor;
                            var args = types;

                            TViewModel viewModel = (TViewModel)ctor.Invoke(args);

                            SetViewModel(viewModel);
                        }
                        else
                        {
                            TViewModel viewModel = ServiceLocator.Current.GetInstance<TViewModel>();

                            SetViewModel(viewModel);
                        }
                    }
                    else
                    {
                        TViewModel viewModel = ServiceLocator.Current.GetInstance<TViewModel>();

                        SetViewModel(viewModel);
                    }
                }

                return _viewModel;
            }

            set
            {
                SetViewModel(value);
            }
        }

        private void SetViewModel(TViewModel viewModel)
        {
            // Only a different instance is stored, and a non-null one gets the fragment's
            // Navigator, so both navigate the same way.
            if (viewModel != _viewModel)
            {
                _viewModel = viewModel;

                if (_viewModel != null)
                {
                    _viewModel.Navigator = Navigator;
                }
            }
        }


        public override INavigator Navigator
        {
            get => base.Navigator;

            set
            {
                base.Navigator = value;
                // Reading ViewModel here creates one if needed, and then it gets the same
                // navigator as the fragment.
                ViewModel.Navigator = value;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // After Cleanup the view model is dropped; the next access to ViewModel builds a fresh
            // one.
            ViewModel?.Cleanup();
            ViewModel = null;
        }

        public override void OnPause()
        {
            base.OnPause();

            // Bindings are removed on every pause and rebuilt in OnResume, so they never update
            // views of a paused screen.
            RemoveBindings();
        }

        public override void OnResume()
        {
            // Binding happens before base.OnResume, so the views are bound by the time the base
            // resume logic runs.
            SetBindingsIfNeed();
            base.OnResume();
        }

        protected virtual void RemoveBindings()
        {
            _bindings.ForEach(x =>
            {
                if (x != null)
                {
                    x.Detach();
                }
            });

            _bindings.Clear();

            _isBound = false;
            // The progress bar is hidden along with the bindings, so a paused load doesn't leave
            // it showing.
            ProgressView.Visibility = ViewStates.Gone;
        }

        private void SetBindingsIfNeed()
        {
            // The unlocked check skips the lock in the usual already-bound case, and the locked
            // check stops two callers from both running SetBindings.
            if (!_isBound)
            {
                lock (_locker)
                {
                    if (!_isBound)
                    {
                        SetBindings();

                        _isBound = true;
                    }
                }
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Android calls onDestroy before onDetach, so UnregisterMessages reaches the same view
            // model before OnDetach discards it.
            ViewModel.RegisterMessages();
        }

        public override void OnDestroy()
        {
            ViewModel.UnregisterMessages();
            base.OnDestroy();
        }

        protected abstract void SetBindings();
    }

    /// <summary>
    /// WebView host that keeps a URL and its headers, chooses a page client when the view is built
    /// and updates the back button as pages change.
    /// </summary>
    public class WebViewFragment : BaseFragment
    {
        /// <summary>
        /// Latest URL from LoadUrl; InitControls also uses it to choose the page client.
        /// </summary>
        private string url;
        /// <summary>
        /// Last headers given; the single-argument LoadUrl reuses them for every later load.
        /// </summary>
        private IDictionary<string, string> additionalHttpHeaders;
        /// <summary>
        /// Optional listeners that receive the WebView's current URL when a page starts or finishes
        /// loading.
        /// </summary>
        public Action<string> OnPageStarted;
        public Action<string> OnPageFinished;
        /// <summary>
        /// Tint for the back button, read from the app's configured colour.
        /// </summary>
        private Color _defaultColor;
        private Color _disabledColor;
        private WebView _webView;
        private ProgressBar _progressView;
        private ImageButton _btnBack;
        private ImageButton _btnForward;
        protected override int LayoutResource => Resource.Layout.view_web;

        public WebView WebView { get => _webView ?? (_webView = FindViewById<WebView>(Resource.Id.web)); }
        protected ProgressBar ProgressView { get => _progressView ?? (_progressView = FindViewById<ProgressBar>(Resource.Id.progress)); }
        protected ImageButton BtnBack { get => _btnBack ?? (_btnBack = FindViewById<ImageButton>(Resource.Id.back)); }
        protected ImageButton BtnForward { get => _btnForward ?? (_btnForward = FindViewById<ImageButton>(Resource.Id.forward)); }

        public WebViewFragment() { }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Runs once per inflated view, so the click handlers are attached and the page is
            // loaded once.
            InitControls();
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        private void InitControls()
        {
            // JavaScript, wide-viewport layout and DOM storage are turned on before any page is
            // loaded, so the first page already gets them.
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.UseWideViewPort = true;
            WebView.Settings.DomStorageEnabled = true;
            // The forward button is hidden here; UpdateButtonsState changes only the back button.
            BtnForward.Visibility = ViewStates.Gone;
            _defaultColor = ColorUtils.FromHex(App.Instance.Configs.MainColor3);
            _disabledColor = ColorUtils.FromHex(App.Instance.Configs.MainColor3);
            _disabledColor.A = 150;

            BtnBack.Click += BtnBack_Click;
            BtnForward.Click += BtnForward_Click;

            // The client is chosen from the URL held at this moment. A URL passed to LoadUrl after
            // the view exists doesn't change the client.
            if (!string.IsNullOrEmpty(url) && url.Contains(SingPassConfig.QRCodeUrl))
            {
                // This client gets the start, finish and error hooks but not the request hook, so
                // the buttons update only on page start and finish.
                var singPassWebviewClient = new SingPassWebviewClient();
                singPassWebviewClient.OnWebPageStarted += Client_OnWebPageStarted;
                singPassWebviewClient.OnWebPageFinished += Client_OnWebPageFinished;
                singPassWebviewClient.OnWedReceivedError += Client_OnWedReceivedError;
                WebView.SetWebViewClient(singPassWebviewClient);

            }
            else
            {
                // The default client also gets OpenWithSingPassMobile as its handler for the
                // QR-login links.
                var client = InitWebViewClient<BaseWebviewClient>();
                client.HandleSingPassScheme = OpenWithSingPassMobile;
                WebView.SetWebViewClient(client);// BaseWebviewClient
            }

            if (url != null)
            {
                // The extra headers given to LoadUrl are sent with the page again.
                LoadUrl(url, additionalHttpHeaders);
            }
        }

        /// <summary>
        /// Returns true when the URI is an intent or https link to one of three hard-coded hosts
        /// with "qrlogin" in its path. In that case it opens the handling app or loads a web page.
        /// Any other URI gets false and is left untouched here.
        /// </summary>
        protected bool OpenWithSingPassMobile(Android.Net.Uri uri, WebView view)
        {
            if (string.Equals(uri.Scheme, "intent", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(uri.Scheme, "https", StringComparison.OrdinalIgnoreCase))
            {

                if (string.Equals(uri.Host, "singpassmobile.sg", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(uri.Host, "www.singpassmobile.sg", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(uri.Host, "app.singpass.gov.sg", StringComparison.OrdinalIgnoreCase))
                {
                    if (uri.Path.Contains("qrlogin"))
                    {
                        var context = view.Context;
                        var packageManager = context.PackageManager;

                        if (string.Equals(uri.Scheme, "intent", StringComparison.OrdinalIgnoreCase))
                        {
                            try
                            {
                                // The intent URI is turned into an Intent, and only browsable
                                // activities may take it.
                                var intent = Android.Content.Intent.ParseUri(uri.ToString(), Android.Content.IntentUriType.Scheme);
                                intent.AddCategory(Android.Content.Intent.CategoryBrowsable);
                                // Clearing the component and selector makes resolution depend on
                                // action, data and categories rather than on a target named inside
                                // the URI.
                                intent.SetComponent(null);
                                intent.SetSelector(null);
                                var resolvedActivity = packageManager.ResolveActivity(intent, 0);

                                if (resolvedActivity != null)
                                {
                                    context.StartActivity(intent);
                                }
                                else
                                {
                                    // Without an app, an http or https fallback URL carried in the
                                    // intent is loaded. Anything else, or no fallback, loads the
                                    // hard-coded QR-login page.
                                    var browserFallbackUrl = intent.GetStringExtra("browser_fallback_url");
                                    view.LoadUrl(IsWebUrl(browserFallbackUrl) ? browserFallbackUrl : "https://singpassmobile.sg/qrlogin");
                                }
                            }
                            catch (Exception)
                            {
                                // A URI that can't be parsed, or a start that throws, falls back
                                // to the same hard-coded page.
                                view.LoadUrl("https://singpassmobile.sg/qrlogin");
                            }
                        }
                        else
                        {
                            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
                            var resolvedActivity = packageManager.ResolveActivity(intent, 0);

                            if (resolvedActivity != null)
                            {
                                // Every activity that can view the URI is checked, and the intent
                                // is sent only when one of them belongs to the hard-coded package.
                                var resolvedActivities = packageManager.QueryIntentActivities(intent, 0);
                                var appFound = false;
                                foreach (var element in resolvedActivities)
                                {
                                    if (element.ActivityInfo.PackageName.Equals("sg.ndi.sp", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        appFound = true;
                                        break;
                                    }
                                }

                                if (appFound)
                                {
                                    // Pinning the package makes the intent go to that app alone,
                                    // without a chooser.
                                    intent.SetPackage("sg.ndi.sp");
                                    context.StartActivity(intent);
                                }
                                else
                                {
                                    view.LoadUrl("https://singpassmobile.sg/qrlogin");
                                }
                            }
                            else
                            {
                                view.LoadUrl("https://singpassmobile.sg/qrlogin");
                            }
                        }
                        // Returns true on every branch inside the matching path, including the
                        // ones that only load the fallback page in the WebView.
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool IsWebUrl(string url)
        {
            // Null or empty gives false. Otherwise only an http or https scheme, in any letter
            // case, counts. For example, an "intent" scheme gives false.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var scheme = Android.Net.Uri.Parse(url).Scheme;
            return string.Equals(scheme, "https", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(scheme, "http", StringComparison.OrdinalIgnoreCase);
        }

        protected void Client_OnWebPageStarted()
        {
            UpdateButtonsState();

            // Reads the cached field; InitControls fills it through the WebView property before
            // any client is attached.
            OnPageStarted?.Invoke(_webView.Url);
        }

        protected void Client_OnWebPageFinished()
        {
            // A finished load or an error hides the progress bar; a page start doesn't show it
            // again.
            ProgressView.Visibility = ViewStates.Gone;

            UpdateButtonsState();

            OnPageFinished?.Invoke(_webView.Url);
        }

        private void UpdateButtonsState()
        {
            // Invisible rather than Gone keeps the button's space in the layout when there is no
            // history to go back to.
            BtnBack.Visibility = WebView.CanGoBack() ? ViewStates.Visible : ViewStates.Invisible;
            BtnBack.SetColorFilter(_defaultColor, PorterDuff.Mode.SrcIn);
        }

        protected void Client_OnWedReceivedError()
        {
            ProgressView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The URL (and the headers last given) is kept so InitControls can load it again once the
        /// view exists.
        /// </summary>
        public void LoadUrl(string url)
        {
            this.url = url;
            if (WebView != null)
            {
                // A null header set becomes an empty dictionary, so WebView.LoadUrl always gets a
                // map.
                WebView.LoadUrl(this.url, additionalHttpHeaders ?? new Dictionary<string, string>());
            }
        }

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            // The headers are stored before the call below so that the single-argument overload
            // sends them.
            this.additionalHttpHeaders = additionalHttpHeaders;

            LoadUrl(url);
        }

        private void BtnForward_Click(object sender, EventArgs e)
        {
            WebView.GoForward();
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            WebView.GoBack();
        }

        /// <summary>
        /// Creates the client and subscribes the fragment's handlers to its start, finish, error
        /// and request events. Being virtual and generic, it lets a subclass supply its own client
        /// type.
        /// </summary>
        protected virtual TClient InitWebViewClient<TClient>() where TClient : BaseWebviewClient, new()
        {
            var client = new TClient();

            client.OnWebPageStarted += Client_OnWebPageStarted;
            client.OnWebPageFinished += Client_OnWebPageFinished;
            client.OnWedReceivedError += Client_OnWedReceivedError;
            client.OnInterceptRequest += Client_OnInterceptRequest;

            return client;
        }

        protected void Client_OnInterceptRequest(Android.Webkit.IWebResourceRequest request)
        {
            // The checks skip the update when there is no request or when any of the views is not
            // found.
            if (request != null && BtnBack != null && BtnForward != null && WebView != null)
            {
                // Posting to the WebView queues the update on the UI thread, whatever thread
                // raised the request hook.
                WebView.Post(() => UpdateButtonsState());
            }
        }
    }
}
