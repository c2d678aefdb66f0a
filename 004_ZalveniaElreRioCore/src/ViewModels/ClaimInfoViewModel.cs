/*
 * Item view model for a claim entry. LoadData maps a Claim's fields into the display properties
 * inherited from InsuranceItemViewModel. NavigateToClaimEditScreenCommand opens the edit screen
 * with the current Model and the calling screen. GetClaim fetches one claim's details
 * asynchronously through ClaimManager.
 */
using System;
using Dorveza.Core.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClaimInfoViewModel : InsuranceItemViewModel<Claim>
    {
        #region Fields
        /// <summary>
        /// Two-type command that takes a claim id string and yields the Claim returned by
        /// GetClaimDetail.
        /// </summary>
        private RelayCommand<string, Claim> _getClaimDetailCommand;
        private string _amountText;
        private ClaimManager _claimManager;
        private GalaSoft.MvvmLight.Command.RelayCommand<IClaimScreen> _navigateToClaimEditScreenCommand;
        #endregion Fields

        #region Properties
        public ClaimStatus Status { get; private set; }

        public string StatusText { get; private set; }

        public string AmountText
        {
            get => _amountText;
            set => Set(() => AmountText, ref _amountText, value);
        }

        private ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());

        public GalaSoft.MvvmLight.Command.RelayCommand<IClaimScreen> NavigateToClaimEditScreenCommand
        {
            get
            {
                // Created once and cached on first access.
                return _navigateToClaimEditScreenCommand ?? (_navigateToClaimEditScreenCommand = new GalaSoft.MvvmLight.Command.RelayCommand<IClaimScreen>(claimScreen =>
                    Navigator.NavigateTo((int)ScreenKey.EditClaim, new Tuple<Claim, IClaimScreen>(Model, claimScreen)))); // send Model with navigation
            }
        }

        #endregion Properties

        #region Methods
        protected override void LoadData(Claim model)
        {
            base.LoadData(model);

            // Null or empty categories show the "- -" placeholder.
            Name = !string.IsNullOrEmpty(model.ProductCategory) ? model.ProductCategory : "- -";
            Type = AppResources.Claim;
            // The "N" format adds group separators and, by default, two decimals for the current
            // culture; 1234.5 becomes "1,234.50" under en-US.
            AmountText = string.Format(AppResources.ClaimAmountTemplate, model.Amount.ToString("N"));
            Status = model.Status;
            // Any status other than Completed is shown as processing.
            StatusText = model.Status == ClaimStatus.Completed ? AppResources.CompletedClaimRequest : AppResources.ProcessingClaimRequest;
            AgentId = model.AgentId;
            AgentName = GetAgentName(model.AgentFirstname, model.AgentLastname);
            // Only null falls back to Unknown; an empty company name is kept as is.
            AgentCompany = model.AgentCompanyName ?? AppResources.Unknown;
            AgentAvatarUrl = model.AgentAvatarUrl;
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            _getClaimDetailCommand = new RelayCommand<string, Claim>(obj => ClaimManager.GetClaimDetail(obj));
        }

        public void GetClaim(string claimId, Action<Claim> onCompleted)
        {
            // The fetched Claim is handed to onCompleted. The command exists only after
            // InitCommands has run.
            _getClaimDetailCommand.ExecuteAsync(claimId, this, onCompleted);
        }

        #endregion Methods
    }
}
