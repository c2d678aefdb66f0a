/*
 * Web screen that adds a back button to the header and opens the given URL, sending the access
 * token and agent id as extra request headers. All three values come from the constructor. There
 * are no bindings.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class InsuranceMarketFragment : WebViewFragmentWithHeader<CommonHeader, InsuranceMarketViewModel>
    {
        private readonly string _imUrl;
        private readonly string _agentId;
        private readonly string _token;

        public InsuranceMarketFragment(string token, string imUrl, string agentId)
        {
            _token = token;
            _imUrl = imUrl;
            _agentId = agentId;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.AddBackButton(Navigator);
            // The two-argument LoadUrl stores the headers, so later single-argument loads in this
            // fragment send the token and agent id as well.
            LoadUrl(_imUrl,
                new Dictionary<string, string>
                {
                    ["access-token"] = _token,
                    ["agent-id"] = _agentId
                }
            );
        }

        protected override void SetBindings()
        {
            // No bindings
        }
    }
}
