/*
 * Loads the renewals of one agent, picked by the Agent property's UserId, and exposes them as Data
 * for binding. Both public commands run the private service command built in InitCommands. That
 * command asks the server first and falls back to the local store when the server call throws.
 * Every result reaches Data through SetData. GetMyRenewalsCommand reads the local store only to
 * choose which ExecuteAsync overload to call, and UpdateData lets a caller replace the whole
 * collection directly.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentRenewalViewModel: BaseViewModel
    {
        /// <summary>
        /// Must be set before any command runs, because every load dereferences Agent.UserId.
        /// </summary>
        public Agent Agent { get; set; }
        SmartCollection<Renewal> _data = new SmartCollection<Renewal>();

        #region Services

        RenewalManager _renewalManager;
        public RenewalManager RenewalManager
        {
            get
            {
                return _renewalManager ?? (_renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>());
            }
        }
        #endregion

        #region Data
        public SmartCollection<Renewal> Data { get { return _data; } set { Set(() => Data, ref _data, value); } }

        #endregion

        #region Commands
        RelayCommandEx<List<Renewal>> _getMyRenewalsServiceCommand;
        RelayCommand _getMyRenewalsCommand;
        public RelayCommand GetMyRenewalsCommand
        {
            get
            {
                return _getMyRenewalsCommand ?? (_getMyRenewalsCommand = new RelayCommand(() =>
                    {
                        // The local result only decides which overload runs below and is never
                        // shown itself, so Data changes only when the service command completes.
                        var data = RenewalManager.GetAgentRenewalsFromLocal(Agent.UserId);
                        if (data == null || data.Count == 0)
                        {
                            // Nothing is cached locally, so this uses the overload that also
                            // receives this view model.
                            _getMyRenewalsServiceCommand.ExecuteAsync(this, renewals =>
                                {
                                    SetData(renewals);
                                });
                        }
                        else
                        {
                            _getMyRenewalsServiceCommand.ExecuteAsync(renewals =>
                                {
                                    SetData(renewals);
                                });
                        }
                    }));

            }
        }

        RelayCommand _getMyRenewalsFromServerCommand;
        public RelayCommand GetMyRenewalsFromServerCommand
        {
            get
            {
                return _getMyRenewalsFromServerCommand ?? (_getMyRenewalsFromServerCommand = new RelayCommand(() =>
                    {
                        _getMyRenewalsServiceCommand.ExecuteAsync(this, renewals =>
                            {
                                SetData(renewals);
                            });
                    }));

            }
        }
        #endregion

        #region Method

        protected override void InitCommands()
        {
            // This field is assigned only here, so InitCommands must have run before either public
            // command executes; otherwise the field is still null.
            _getMyRenewalsServiceCommand = new RelayCommandEx<List<Renewal>>(() =>
                {

                    try
                    {

                        return RenewalManager.GetAgentRenewalsFromServer(Agent.UserId);
                    }
                    catch (Exception)
                    {
                        // An exception of any kind from the server call falls back to the locally
                        // stored renewals for the same agent.
                        return RenewalManager.GetAgentRenewalsFromLocal(Agent.UserId);
                    }


                });
        }

        public void UpdateData(List<Renewal> renewals)
        {
            // Null or empty input is ignored and the current Data stays. Otherwise Data gets a new
            // collection instance, and Set reports the change to bindings.
            if (renewals != null && renewals.Count > 0)
            {
                Data = new SmartCollection<Renewal>(renewals);
            }
        }

        void SetData(List<Renewal> data)
        {
            // Reset refills the existing collection instead of replacing it, so Set never fires;
            // the explicit RaisePropertyChanged makes bindings re-read Data. The lock serializes
            // overlapping callbacks.
            lock (_locker)
            {
                Data.Reset(data);
                this.RaisePropertyChanged("Data");
            }
        }
        #endregion

    }
}
