/*
 * Item view model for a renewal entry. LoadData copies the renewal's status, name and agent fields
 * into display properties. AcceptRenewal and DeclineRenewal send the model's renewal id to
 * RenewalManager asynchronously. On completion they set Status locally and then call the optional
 * callback.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class RenewalInfoViewModel : InsuranceItemViewModel<Renewal>
    {
        #region Fields
        private RelayCommand _renewRenewalCommand;
        private RelayCommand _declineRenewalCommand;
        private RenewalStatus _status;
        private RenewalManager _renewalManager;
        #endregion Fields

        #region Properties
        public RenewalStatus Status
        {
            get => _status;
            // Set raises change notification, so bound views update when accept or decline
            // completes.
            set => Set(() => Status, ref _status, value);
        }
        private RenewalManager RenewalManager => _renewalManager ?? (_renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>());
        #endregion Properties


        #region Methods
        protected override void LoadData(Renewal model)
        {
            base.LoadData(model);

            Status = model.Status;
            // Null or empty categories show the "- -" placeholder.
            Name = !string.IsNullOrEmpty(model.ProductCategory) ? model.ProductCategory : "- -";
            Type = AppResources.Renewal;
            AgentId = model.AgentId;
            AgentName = GetAgentName(model.AgentFirstname, model.AgentLastname);
            // Only null falls back to Unknown.
            AgentCompany = model.AgentCompanyName ?? AppResources.Unknown;
            AgentAvatarUrl = model.AgentAvatarUrl;
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            // If Model is null, a null id is passed to the manager.
            _renewRenewalCommand = new RelayCommand(() => RenewalManager.AcceptRenewal(Model?.RenewalId));
            _declineRenewalCommand = new RelayCommand(() => RenewalManager.DeclineRenewal(Model?.RenewalId));
        }

        public void AcceptRenewal(System.Action onCompleted = null)
        {
            _renewRenewalCommand.ExecuteAsync(this, () =>
            {
                // Only this property changes; Model.Status keeps the loaded value.
                Status = RenewalStatus.Accepted;
                // The caller's callback runs after Status is updated and may be omitted.
                onCompleted?.Invoke();
            });
        }

        public void DeclineRenewal(System.Action onCompleted = null)
        {
            _declineRenewalCommand.ExecuteAsync(this, () =>
            {
                // Same order as accept: Status is set to Declined first, then the optional
                // callback runs.
                Status = RenewalStatus.Declined;
                onCompleted?.Invoke();
            });
        }
        #endregion Methods
    }
}
