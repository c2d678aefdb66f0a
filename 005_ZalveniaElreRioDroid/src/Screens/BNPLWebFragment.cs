/*
 * Shows a payment web page inside a fragment with a header and waits for the page that closes the
 * flow. LoadData expects a non-null argument to be a tuple of URL, agent id, transaction id and
 * GrabPayResult. It copies the last three items to the view model and then loads the URL. When the
 * embedded page finishes loading a callback address, the "code" query value is handed to the view
 * model to finish the transaction.
 */
using Android.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using Android.Net;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class BNPLWebFragment : WebViewFragmentWithHeader<CommonHeader, BNPLWebViewModel>
    {
        private string _url;

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (arg != null)
            {
                Tuple<string, string, string, GrabPayResult> param = arg as Tuple<string, string, string, GrabPayResult>;

                _url = param.Item1;

                ViewModel.AgentId = param.Item2;
                ViewModel.TransactionId = param.Item3;
                ViewModel.PayResult = param.Item4;

                // The view model fields are still set when the URL is empty; only the page load is
                // skipped.
                if (!string.IsNullOrEmpty(_url))
                {
                    LoadUrl(_url);
                }
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.AddBackButton(Navigator);

            // The handler is assigned after base.OnCreatedView, which is where the child web
            // fragment is expected to exist.
            childFragment.OnPageFinished = OnWebPageFinished;
        }

        protected override void SetBindings()
        {

        }

        private void OnWebPageFinished(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // The prefix match ignores case, and every other page that finishes loading is
                // ignored.
                if (url.StartsWith("https://access.portal.example/App/GrabPay/Callback", StringComparison.InvariantCultureIgnoreCase))
                {
                    var uri = Android.Net.Uri.Parse(url);

                    // If the callback URL has no "code=" text, FinishTransaction receives an empty
                    // string.
                    string code = "";
                    if (url.Contains("code="))
                    {
                        code = uri.GetQueryParameter(key:"code");
                    }

                    ViewModel.FinishTransaction(code);
                    
                }
            }          
        }       
    }
}
