/*
 * Backs one policy entry in a list. Assigning Policy fills the display strings for title, premium,
 * agent and expiry from the model. The navigate command fetches the policy's full detail through
 * PolicyManager and then opens the agent policy detail screen with it. The detail fetch is an
 * internal command created in InitCommands, so that override must run before
 * NavigateToPolicyDetailsCommand executes. The display properties are plain auto-properties and
 * raise no change notifications.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyPolicyItemViewModel : BaseViewModel
    {
        RelayCommand _navigateToPolicyDetailsCommand;
        RelayCommandEx<Policy> _getPolicyDetails;

        Policy _policy;
        PolicyManager _policyManager;
        public string PolicyTitle { get; set; }
        public string ExpireIn { get; set; }
        public string PolicyPremium { get; set; }
        public string PolicyAgent { get; set; }
        public string AgentFullName { get; private set; }

        public PolicyManager PolicyManager
        {
            get
            {
                if (_policyManager == null)
                {
                    _policyManager = ServiceLocator.Current.GetInstance<PolicyManager>();
                }
                return _policyManager;
            }
        }

        public Policy Policy
        {
            get
            {
                return _policy;
            }
            set
            {
                _policy = value;
                // Assigning null clears _policy but leaves the display strings from the previous
                // policy in place.
                if (_policy != null)
                {
                    // Both name parts are joined with one space even when one is null or empty,
                    // and the result is then reused by the "managed by" text.
                    AgentFullName = $"{_policy.AgentFirstname} {_policy.AgentLastname}";
                    PolicyTitle = _policy.ProductName ?? "";
                    PolicyPremium = string.Format(AppResources.PremiumFormat, _policy.Premium);
                    PolicyAgent = string.Format(AppResources.ManagedByTemplate, AgentFullName);
                    ExpireIn = Helpers.DateTimeHelper.CalculateExpiredTime(_policy.ExpiryDate);
                }
            }
        }

        public RelayCommand NavigateToPolicyDetailsCommand
        {
            get
            {
                return _navigateToPolicyDetailsCommand ?? (_navigateToPolicyDetailsCommand = new RelayCommand(() =>
                {
                    // The fetch uses the current Policy's PolicyId. On success the returned detail
                    // replaces Policy, which recomputes every display string before the navigation
                    // passes it on. A null result skips both steps.
                    _getPolicyDetails.ExecuteAsync(this, obj =>
                    {
                        if (obj != null)
                        {
                            Policy = obj;
                            Navigator.NavigateTo((int)ScreenKey.AgentPolicyDetail, Policy);
                        }
                    });
                }));
            }
        }

        protected override void InitCommands()
        {
            _getPolicyDetails = new RelayCommandEx<Policy>(() =>
            {
                // When Policy is unset, null is passed as the id.
                return PolicyManager.GetPolicyDetail(Policy?.PolicyId);
            });
        }
    }
}
