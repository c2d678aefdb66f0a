/*
 * Shows claims grouped into status sections. GetMyClaimsCommand loads local claims first and then
 * claims from the server. The service command built in InitCommands fetches server claims and
 * groups them; each result replaces Data under a lock and raises a change. The server request has
 * no local fallback, and each request also receives a second callback that calls
 * OnRequestingEnded.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyClaimsViewModel : BaseViewModel
    {
        private ClaimManager _claimManager;
        public ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());

        private SmartCollection<GroupSections<Claim>> _data = new SmartCollection<GroupSections<Claim>>();
        public SmartCollection<GroupSections<Claim>> Data
        {
            get { return _data; }
            set { Set(() => Data, ref _data, value); }
        }

        #region Commands
        /// <summary>
        /// Stays null until InitCommands runs, and both public commands depend on it.
        /// </summary>
        private RelayCommandEx<List<GroupSections<Claim>>> _getMyClaimsServiceCommand;
        private RelayCommand _getMyClaimsCommand;
        public RelayCommand GetMyClaimsCommand => _getMyClaimsCommand ?? (_getMyClaimsCommand = new RelayCommand(() =>
        {
            var claims = ClaimManager.GetMyClaimsFromLocal();
            // Cached claims, when present, are shown straight away and later replaced by the
            // server result. When there are none, the request is also given the view model and the
            // screen waits for the server.
            if (claims == null || claims.Count == 0)
            {
                _getMyClaimsServiceCommand.ExecuteAsync(this, clams => SetData(clams), obj => OnRequestingEnded());
            }
            else
            {
                SetData(PrepareData(claims));
                _getMyClaimsServiceCommand.ExecuteAsync(groups => SetData(groups), obj => OnRequestingEnded());
            }
        }));

        private RelayCommand _getMyClaimsFromServerCommand;
        public RelayCommand GetMyClaimsFromServerCommand => _getMyClaimsFromServerCommand ?? (_getMyClaimsFromServerCommand = new RelayCommand(() =>
        {
            // Skips the local read and always requests the server.
            _getMyClaimsServiceCommand.ExecuteAsync(claims => SetData(claims), obj => OnRequestingEnded());
        }));
        #endregion Commands

        private void SetData(List<GroupSections<Claim>> data)
        {
            // Serialises the immediate local SetData with the later server callbacks.
            lock (_locker)
            {
                Data.Reset(data);
                RaisePropertyChanged(() => Data);
            }
        }

        private List<GroupSections<Claim>> PrepareData(List<Claim> claims)
        {
            var claimGroups = new List<GroupSections<Claim>>();
            // Sections follow the order in which statuses first appear. For example, statuses
            // Completed, Pending, Completed yield a Completed section of two claims, then a
            // Pending section of one.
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
                default:
                    // Statuses outside these three get a section titled null.
                    return null;
            }
        }

        protected override void InitCommands()
        {
            _getMyClaimsServiceCommand = new RelayCommandEx<List<GroupSections<Claim>>>(() =>
            {
                // Nothing is caught here, so a throwing server call returns no grouped list and
                // leaves Data unchanged.
                var claims = ClaimManager.GetMyClaimsFromServer();
                return PrepareData(claims);
            });
        }
    }
}
