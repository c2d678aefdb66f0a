/*
 * Details view model for a renewal. DeleteRenewal asks for a Yes/No confirmation. On Yes it runs
 * the delete command and then tells LvmCommon.DataManager to refresh both the current and the
 * previous renewal policy tabs.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class RenewalDetailsViewModel : InsuranceItemDetailsViewModel
    {
        #region Fields
        private RenewalManager _renewalManager;
        private RelayCommand<Renewal> _deleteRenewalCommand;
        #endregion Fields

        #region Properties
        public RenewalManager RenewalManager => _renewalManager ?? (_renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>());

        /// <summary>
        /// Date format exposed for the view to use when showing renewal dates.
        /// </summary>
        public string DateFormat { get; } = "d MMM yyyy";
        #endregion Properties

        #region Methods
        protected override void InitCommands()
        {
            base.InitCommands();

            _deleteRenewalCommand = new RelayCommand<Renewal>(renewal => RenewalManager.DeleteRenewal(renewal));
        }

        public void DeleteRenewal(Renewal renewal)
        {
            DialogService.ShowMessage(AppResources.DeleteRenewalConfirmation, string.Empty, AppResources.Yes, AppResources.No, (yes) =>
            {
                // Answering No returns without deleting or refreshing anything.
                if (!yes) return;
                // The command runs through Execute rather than ExecuteAsync, and both tabs are
                // refreshed right after that call returns.
                _deleteRenewalCommand.Execute(renewal);
                LvmCommon.DataManager.UpdateRenewalCurrentPolicyTab();
                LvmCommon.DataManager.UpdateRenewalPreviousPolicyTab();
            });


        }        
        #endregion Methods
    }
}
