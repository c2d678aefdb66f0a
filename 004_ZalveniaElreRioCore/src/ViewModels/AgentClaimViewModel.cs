/*
 * Shows one agent's claims grouped into status sections. GetClaimsCommand first fills Data from
 * locally stored claims when any exist, then refreshes from the server through the private service
 * command built in InitCommands. That service command falls back to local claims if the server
 * call throws. Each result replaces Data under a lock and raises a change, and a
 * "remove_claim_complete" message starts another server refresh. Agent must be set before either
 * command runs, because both read Agent.UserId.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentClaimViewModel : BaseViewModel
    {
        private ClaimManager _claimManager;
        /// <summary>
        /// Resolved from the service locator on first access and cached after that.
        /// </summary>
        public ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());

        public Agent Agent { get; set; }

        private SmartCollection<GroupSections<Claim>> _data = new SmartCollection<GroupSections<Claim>>();
        public SmartCollection<GroupSections<Claim>> Data
        {
            get { return _data; }
            set { Set(() => Data, ref _data, value); }
        }

        public override void RegisterMessages()
        {
            // The handler is registered under a token, so only messages sent with
            // "remove_claim_complete" reach it; UnregisterMessages removes it using the same
            // token.
            Messenger.Default.Register<object>(this, "remove_claim_complete", obj =>
            {
                GetClaimsFromServerCommand.ExecuteAsync(this);
            });
        }

        public override void UnregisterMessages()
        {
            Messenger.Default.Unregister<object>(this, "remove_claim_complete");
        }

        #region Commands
        /// <summary>
        /// Stays null until InitCommands runs, so neither public command can be executed before
        /// then.
        /// </summary>
        private RelayCommandEx<List<GroupSections<Claim>>> _getClaimsServiceCommand;
        private RelayCommand _getClaimsCommand;
        public RelayCommand GetClaimsCommand => _getClaimsCommand ?? (_getClaimsCommand = new RelayCommand(() =>
        {
            var claims = ClaimManager.GetAgentClaimsFromLocal(Agent.UserId);

            // With no local claims, the request is also given the view model itself. Otherwise the
            // cached sections appear at once, and the server result replaces them when it arrives.
            if (claims == null || claims.Count == 0)
            {
                _getClaimsServiceCommand.ExecuteAsync(this, groups => SetData(groups));
            }
            else
            {
                SetData(PrepareData(claims));
                _getClaimsServiceCommand.ExecuteAsync(groups => SetData(groups));
            }
        }));

        private RelayCommand _getClaimsFromServerCommand;
        public RelayCommand GetClaimsFromServerCommand => _getClaimsFromServerCommand ?? (_getClaimsFromServerCommand = new RelayCommand(() =>
        {
            _getClaimsServiceCommand.ExecuteAsync(claims => SetData(claims));
        }));
        #endregion Commands

        private void SetData(List<GroupSections<Claim>> data)
        {
            lock (_locker)
            {
                // The lock serialises the immediate local SetData with the later asynchronous
                // server results that also write Data.
                Data.Reset(data);
                RaisePropertyChanged(() => Data);
            }
        }

        private List<GroupSections<Claim>> PrepareData(List<Claim> claims)
        {
            var claimGroups = new List<GroupSections<Claim>>();
            // Produces one section per distinct status, in order of first appearance. For example,
            // statuses Pending, Completed, Pending give a Pending section of two claims followed
            // by a Completed section of one.
            foreach (var claim in claims.Select(p => p.Status).Distinct().ToList())
            {
                var wt = new SmartCollection<Claim>(claims.FindAll(p => p.Status == claim));
                var title = GetSectionTitle(claim);
                claimGroups.Add(new GroupSections<Claim> { Group = new Group() { Title = title }, Items = wt });
            }
            return claimGroups;
        }
        private string GetSectionTitle(ClaimStatus item)
        {
            switch (item)
            {
                case ClaimStatus.Pending:
                    return AppResources.PendingClaims;
                case ClaimStatus.Progress:
                    return AppResources.ProgressClaims;
                case ClaimStatus.Completed:
                    return AppResources.CompletedClaims;
                // Any status other than these three gives a section with a null title.
                default:
                    return null;
            }
        }

        protected override void InitCommands()
        {
            _getClaimsServiceCommand = new RelayCommandEx<List<GroupSections<Claim>>>(() =>
            {
                try
                {
                    var claims = ClaimManager.GetAgentClaimsFromServer(Agent.UserId);
                    return PrepareData(claims);
                }
                catch (Exception)
                {
                    // If the server request throws, the locally stored claims are grouped and
                    // returned instead of letting the exception reach the command.
                    var claims = ClaimManager.GetAgentClaimsFromLocal(Agent.UserId);
                    return PrepareData(claims);
                }
            });
        }
    }
}
