/*
 * Holds an agent's policy list for binding and fills it from the local store and the server.
 * GetPoliciesCommand shows cached policies for Agent.UserId at once when any exist and then
 * refreshes from the server in the background; with no cache it waits for the server answer.
 * GetPoliciesServiceCommand goes straight to the server through the same SyncPoliciesCommand.
 * Agent must be set before any command runs, because every command reads Agent.UserId. Each
 * command and the PolicyManager are created on first access and then reused.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentPoliciesViewModel : BaseViewModel
    {
        private PolicyManager _policyManager;

        private RelayCommandEx<List<Policy>> _loadLocalPoliciesCommand;
        private RelayCommandEx<List<Policy>> _syncPoliciesCommand;
        private RelayCommand _getPoliciesCommand;
        private RelayCommand _getPoliciesServiceCommand;

        public Agent Agent { get; set; }

        /// <summary>
        /// Resolved through the service locator on first read and cached in the field, so every
        /// command shares one manager instance.
        /// </summary>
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

        private SmartCollection<Policy> _agentPolicies = new SmartCollection<Policy>();

        public SmartCollection<Policy> Policies
        {
            get => _agentPolicies;
            set => Set(() => Policies, ref _agentPolicies, value);
        }

        /// <summary>
        /// Returns the locally stored policies for the agent without touching Policies; the caller
        /// decides what to do with the list.
        /// </summary>
        public RelayCommandEx<List<Policy>> LoadLocalPoliciesCommand
        {
            get
            {
                return
                    _loadLocalPoliciesCommand ??
                    (_loadLocalPoliciesCommand = new RelayCommandEx<List<Policy>>(() =>
                    {
                        return PolicyManager.GetLocalAgentPolicies(Agent.UserId);
                    }));
            }
        }

        /// <summary>
        /// Server fetch shared by both get commands; any exception from the server call is rethrown
        /// to whoever ran ExecuteAsync.
        /// </summary>
        public RelayCommandEx<List<Policy>> SyncPoliciesCommand
        {
            get
            {
                return
                    _syncPoliciesCommand
                    ?? (_syncPoliciesCommand = new RelayCommandEx<List<Policy>>(() =>
                    {
                        try
                        {
                            return PolicyManager.GetAgentPoliciesFromServer(Agent.UserId);
                        }
                        catch (Exception ex)
                        {
                            throw;
                        }
                    }));
            }
        }

        public RelayCommand GetPoliciesCommand
        {
            get
            {
                return
                    _getPoliciesCommand
                    ?? (_getPoliciesCommand = new RelayCommand(() =>
                    {
                        var cachedData = PolicyManager.GetLocalAgentPolicies(Agent.UserId);
                        // The null-conditional comparison is false for both a null and an empty
                        // list, so either case takes the server-only branch.
                        if (cachedData?.Count > 0)
                        {
                            SetData(cachedData);

                            // The cached list stays on screen unless the server returns at least
                            // one policy, so a null or empty server answer never clears it.
                            SyncPoliciesCommand.ExecuteAsync(updatedData =>
                            {
                                if (updatedData?.Count > 0)
                                {
                                    SetData(updatedData);
                                }
                            }, defaultErrorHandlerEnabled: true);
                        }
                        else
                        {
                            // With no cache to keep, the server result is passed to SetData
                            // unchecked, even when it is empty or null.
                            SyncPoliciesCommand.ExecuteAsync(this, updatedData =>
                            {
                                SetData(updatedData);
                            }, defaultErrorHandlerEnabled: true);
                        }
                    }));
            }
        }

        /// <summary>
        /// On error the handler raises PropertyChanged for Policies, so bound views re-read
        /// whatever list is currently held.
        /// </summary>
        public RelayCommand GetPoliciesServiceCommand
        {
            get
            {
                return
                    _getPoliciesServiceCommand
                    ?? (_getPoliciesServiceCommand = new RelayCommand(() =>
                    {
                        SyncPoliciesCommand.ExecuteAsync(this, updatedData =>
                        {
                            SetData(updatedData);
                        }, ex => RaisePropertyChanged(() => Policies), defaultErrorHandlerEnabled: true);
                    }));
            }
        }


        /// <summary>
        /// Refills the existing collection instead of assigning a new one, so views bound to this
        /// instance see the change. The inherited _locker keeps an overlapping cache update and
        /// server callback from resetting the collection at the same time.
        /// </summary>
        private void SetData(List<Policy> data)
        {
            lock (_locker)
            {
                Policies.Reset(data);
                this.RaisePropertyChanged(() => Policies);
            }
        }

        /// <summary>
        /// Unlike SetData, this swaps in a new collection through the Policies setter, which raises
        /// the change notification. Null or empty input leaves the current list untouched.
        /// </summary>
        public void UpdateData(List<Policy> policies)
        {
            if (policies != null && policies.Count > 0)
            {
                Policies = new SmartCollection<Policy>(policies);
            }
        }

        protected override void InitCommands()
        {
        }
    }
}
