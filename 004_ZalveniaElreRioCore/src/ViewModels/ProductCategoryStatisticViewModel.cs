/*
 * Lists the user's policies in one product category and opens a policy's details.
 * GetPoliciesFromServer fetches all of the user's policies, keeps those whose ProductCategory
 * equals the given name, and publishes them through Policies. NavigateToPolicyDetail loads one
 * policy's details and navigates to the policy detail screen with that policy as the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ProductCategoryStatisticViewModel : BaseViewModel
    {
        private RelayCommand<string, Policy> _getPolicyDetails;
        private RelayCommand<string, IEnumerable<Policy>> _getPoliciesCommand;

        private PolicyManager _policyManager;

        public PolicyManager PolicyManager => _policyManager ??
                                              (_policyManager =
                                                  Microsoft.Practices.ServiceLocation.ServiceLocator.Current
                                                      .GetInstance<PolicyManager>());

        private IEnumerable<Policy> _policies;

        public IEnumerable<Policy> Policies
        {
            get { return _policies; }
            set { Set(() => Policies, ref _policies, value); }
        }

        protected override void InitCommands()
        {
            _getPolicyDetails = new RelayCommand<string, Policy>(policyId => PolicyManager.GetPolicyDetail(policyId));
            // Filtering happens after the full server list is fetched, and the comparison is exact
            // and case-sensitive. The Where is deferred, so it is evaluated each time Policies is
            // enumerated.
            _getPoliciesCommand = new RelayCommand<string, IEnumerable<Policy>>(productCategoryName => PolicyManager.GetMyPoliciesFromServer().Where(policy => policy.ProductCategory == productCategoryName));
        }

        public void NavigateToPolicyDetail(string policyId)
        {
            _getPolicyDetails.ExecuteAsync(policyId,
                this,
                policy =>
                {
                    Navigator.NavigateTo((int)ScreenKey.AgentPolicyDetail, policy,
                        false);
                });
        }

        public void GetPoliciesFromServer(string productCategoryName, Action<Exception> onCompleted)
        {
            // On success onCompleted gets null; the same delegate is also passed as the
            // Action<Exception> argument of ExecuteAsync.
            _getPoliciesCommand.ExecuteAsync(productCategoryName, policies =>
            {
                onCompleted?.Invoke(null);
                Policies = policies;
            }, onCompleted);
        }
    }
}
