/*
 * Lists policies grouped into one section per product category and supplies the row view model
 * that opens the claim-creation screen for a policy. The grouping commands are created on first
 * access: LoadLocalPoliciesCommand reads the local store and SyncPoliciesCommand reads the server,
 * and both shape their results with PrepareData. GetMyPoliciesCommand shows local data at once and
 * then refreshes from the server, while GetMyPoliciesFromServerCommand only refreshes. Both write
 * through SetData. PolicyListItemViewModel derives its row text from the assigned Policy and
 * fetches the full policy before navigating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PolicyListViewModel: BaseViewModel
    {
        SmartCollection<GroupSections<Policy>> _data = new SmartCollection<GroupSections<Policy>>();

        #region Service

        PolicyManager _policyManager;
        public PolicyManager PolicyManager
        {
            get
            {
                return _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());
            }
        }
        #endregion

        #region Data
        public SmartCollection<GroupSections<Policy>> Data { get { return _data; } set { Set(() => Data, ref _data, value); } }

        #endregion

        #region Commands

        RelayCommandEx<List<GroupSections<Policy>>> _loadLocalPoliciesCommand;
        public RelayCommandEx<List<GroupSections<Policy>>> LoadLocalPoliciesCommand
        {
            get
            {
                return _loadLocalPoliciesCommand ?? (_loadLocalPoliciesCommand = new RelayCommandEx<List<GroupSections<Policy>>>(() =>
                {
                    var list = PolicyManager.GetPoliciesFromLocal();

                    return PrepareData(list);
                }));
            }
        }

        RelayCommandEx<List<GroupSections<Policy>>> _syncPoliciesCommand;
        public RelayCommandEx<List<GroupSections<Policy>>> SyncPoliciesCommand
        {
            get
            {
                // Created on first access like the other commands, so no InitCommands override is
                // needed. Exceptions from the server call are not caught here.
                return _syncPoliciesCommand ?? (_syncPoliciesCommand = new RelayCommandEx<List<GroupSections<Policy>>>(() =>
                {
                    var list = PolicyManager.GetMyPoliciesFromServer();

                    return PrepareData(list);
                }));
            }
        }

        RelayCommand _getMyPoliciesCommand;
        public RelayCommand GetMyPoliciesCommand
        {
            get
            {
                return _getMyPoliciesCommand ?? (_getMyPoliciesCommand = new RelayCommand(() =>
                    {
                        // Local policies are grouped and shown right away, then replaced by the
                        // server result when it arrives. The sync uses the overload without this
                        // view model.
                        var policies = PolicyManager.GetPoliciesFromLocal();

                        SetData(PrepareData(policies));

                        SyncPoliciesCommand.ExecuteAsync(p =>
                            {
                                SetData(p);
                            });
                    }));

            }
        }

        RelayCommand _getMyPoliciesFromServerCommand;
        public RelayCommand GetMyPoliciesFromServerCommand
        {
            get
            {
                return _getMyPoliciesFromServerCommand ?? (_getMyPoliciesFromServerCommand = new RelayCommand(() =>
                    {
                        // Only the server result is shown, through the overload that also receives
                        // this view model.
                        SyncPoliciesCommand.ExecuteAsync(this, p =>
                            {
                                SetData(p);
                            });
                    }));

            }
        }
        #endregion


        #region Method
        void SetData(List<GroupSections<Policy>> data)
        {
            // Reset refills the existing collection, so Set does not fire; the explicit
            // RaisePropertyChanged makes bindings re-read Data, and the lock serializes
            // overlapping callbacks.
            lock (_locker)
            {
                Data.Reset(data);
                this.RaisePropertyChanged("Data");
            }
        }

        /// <summary>
        /// Builds one section per distinct ProductCategory, with the category itself as the title.
        /// Categories Motor, Travel, Motor give two sections: Motor with two policies and Travel
        /// with one. Policies with a null category share one section whose title is null, and an
        /// empty list yields no sections.
        /// </summary>
        List<GroupSections<Policy>> PrepareData(List<Policy> policies)
        { 
            var sections = new List<GroupSections<Policy>>();
            var listProductCategory = policies.Select(p => p.ProductCategory).Distinct().ToList();

            foreach (var cat in listProductCategory)
            {
                var data = new SmartCollection<Policy>(policies.FindAll(p => p.ProductCategory == cat));
                sections.Add(new GroupSections<Policy>
                    {
                        Group = new Group { Title = cat },
                        Items = data
                    });
            }
            return sections;
        }
        #endregion
    }

    public class PolicyListItemViewModel: BaseViewModel
    {
        #region Data
        public string PolicyCode { get; set; }
        public string RegNumber { get; set; }
        Policy _policy;
        public Policy Policy
        {
            get
            {
                return _policy;
            }
            set
            {
                // Null leaves the row texts unchanged. A policy without CompanyPolicyNumber shows
                // "ID: - -", and the RegNumber text is built from InsurerName.
                _policy = value;
                if (_policy != null)
                {
                    PolicyCode = "ID: " + (_policy.CompanyPolicyNumber ?? "- -");
                    RegNumber = "Reg #: " + _policy.InsurerName;
                }
            }
        }
        #endregion

        #region Service

        PolicyManager _policyManager;
        public PolicyManager PolicyManager
        {
            get
            {
                return _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());
            }
        }
        #endregion

        #region Commands

        RelayCommand _navigateToCreateClaimCommand;
        public RelayCommand NavigateToCreateClaimCommand
        {
            get
            {
                return _navigateToCreateClaimCommand ?? (_navigateToCreateClaimCommand = new RelayCommand(async () =>
                {
                    // HideLoading is reached after the fetch because GetPolicyServerAsync turns
                    // failures into null instead of throwing.
                    DialogService?.ShowLoading();
                    // The detail result replaces Policy and rewrites the row text. After a failure
                    // the row keeps its policy, so a later tap asks for the same id again.
                    var policy = await GetPolicyServerAsync();
                    DialogService?.HideLoading();
                    if (policy != null)
                    {
                        Policy = policy;
                        Navigator.NavigateTo((int)ScreenKey.CreateClaim, Policy);
                    }
                }));
            }
        }

        /// <summary>
        /// Runs GetPolicyDetail on the thread pool and maps any exception to null, so the caller
        /// cannot tell a failure from an empty result. When Policy is missing, a null id is passed.
        /// </summary>
        Task<Policy> GetPolicyServerAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    return PolicyManager.GetPolicyDetail(Policy?.PolicyId);
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }
        #endregion
    }
}
