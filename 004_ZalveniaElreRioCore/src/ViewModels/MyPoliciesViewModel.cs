/*
 * Loads the user's policies and groups them by product category into sections for a grouped list.
 * GetMyPoliciesCommand shows locally stored policies at once and then replaces them with the
 * server copy when the sync finishes. GetMyPoliciesFromServerCommand skips the local step. All
 * updates to the bound collection go through SetData, which resets the existing collection under a
 * lock and raises the change notification.
 */
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyPoliciesViewModel : BaseViewModel
    {
        private PolicyManager _policyManager;

        private RelayCommandEx<List<GroupSections<Policy>>> _loadLocalPoliciesCommand;

        private RelayCommandEx<List<GroupSections<Policy>>> _syncPoliciesCommand;

        private RelayCommand _getMyPoliciesCommand;

        private RelayCommand _getMyPoliciesFromServerCommand;

        /// <summary>
        /// Starts as an empty collection, and SetData refills this same instance instead of
        /// replacing it.
        /// </summary>
        private SmartCollection<GroupSections<Policy>> _data = new SmartCollection<GroupSections<Policy>>();

        /// <summary>
        /// Resolved from the service locator on first access and cached.
        /// </summary>
        public PolicyManager PolicyManager
        {
            get
            {
                PolicyManager result;
                if ((result = _policyManager) == null)
                {
                    result = (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());
                }
                return result;
            }
        }

        public SmartCollection<GroupSections<Policy>> Data
        {
            get
            {
                return _data;
            }
            set
            {
                Set(() => Data, ref _data, value);
            }
        }

        /// <summary>
        /// Returns grouped local policies as the command result; it does not touch Data itself.
        /// </summary>
        public RelayCommandEx<List<GroupSections<Policy>>> LoadLocalPoliciesCommand => _loadLocalPoliciesCommand ?? (_loadLocalPoliciesCommand =
                   new RelayCommandEx<List<GroupSections<Policy>>>(delegate
                   {
                       List<Policy> policies = PolicyManager.GetPoliciesFromLocal();
                       return PrepareData(policies);
                   }));

        public RelayCommandEx<List<GroupSections<Policy>>> SyncPoliciesCommand => _syncPoliciesCommand ?? (_syncPoliciesCommand =
                   new RelayCommandEx<List<GroupSections<Policy>>>(delegate
                   {
                       List<Policy> policies = PolicyManager.GetMyPoliciesFromServer();
                       return PrepareData(policies);
                   }));

        public RelayCommand GetMyPoliciesCommand
        {
            get
            {
                RelayCommand result;
                if ((result = _getMyPoliciesCommand) == null)
                {
                    result = (_getMyPoliciesCommand = new RelayCommand(delegate
                    {
                        // Reads local policies synchronously so the screen fills right away. The
                        // sync callback then overwrites them with the server result.
                        List<Policy> localPolicies = PolicyManager.GetPoliciesFromLocal();
                        SetData(PrepareData(localPolicies));
                        SyncPoliciesCommand.ExecuteAsync(delegate (List<GroupSections<Policy>> policies)
                        {
                            SetData(policies);
                        });
                    }));
                }
                return result;
            }
        }

        public RelayCommand GetMyPoliciesFromServerCommand
        {
            get
            {
                RelayCommand result;
                if ((result = _getMyPoliciesFromServerCommand) == null)
                {
                    result = (_getMyPoliciesFromServerCommand = new RelayCommand(delegate
                    {
                        // Same server path as the second step of GetMyPoliciesCommand, without
                        // first showing local data.
                        SyncPoliciesCommand.ExecuteAsync(this, delegate (List<GroupSections<Policy>> policies)
                        {
                            SetData(policies);
                        });
                    }));
                }
                return result;
            }
        }

        private void SetData(List<GroupSections<Policy>> data)
        {
            // Serializes the reset and notification, since both the immediate local path and the
            // sync callback write Data.
            lock (_locker)
            {
                Data.Reset(data);
                // The Data instance never changes, so the change event is raised explicitly for
                // bindings that watch the property.
                RaisePropertyChanged("Data");
            }
        }

        /// <summary>
        /// Groups follow each category's first appearance. For categories [A, B, A] the result is
        /// group A with two policies, then group B with one. A null list yields no groups, which
        /// clears the screen once passed to SetData.
        /// </summary>
        private List<GroupSections<Policy>> PrepareData(List<Policy> policies)
        {
            List<GroupSections<Policy>> list = new List<GroupSections<Policy>>();
            if (policies != null)
            {
                foreach (string item in (from p in policies
                                         select p.ProductCategory).Distinct().ToList())
                {
                    SmartCollection<Policy> items = new SmartCollection<Policy>(policies.FindAll((Policy p) => p.ProductCategory == item));
                    list.Add(new GroupSections<Policy>
                    {
                        Group = new Group
                        {
                            Title = item
                        },
                        Items = items
                    });
                }
            }
            return list;
        }
    }
}
