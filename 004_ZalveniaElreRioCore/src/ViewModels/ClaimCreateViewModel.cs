/*
 * Sends a new claim tied to the current Policy, then shows a confirmation dialog whose OK button
 * returns to the main screen.
 */
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClaimCreateViewModel : ClaimBaseViewModel
    {
        #region Fields
        private RelayCommand<Claim> _submitCommand;
        #endregion Fields

        #region Properties
        public Policy Policy { get; set; }

        protected override RelayCommand<Claim> SubmitCommand
        {
            get
            {
                // Built on first access and cached, so each Submit reuses the same command
                // instance.
                return _submitCommand ?? (_submitCommand = new RelayCommand<Claim>(claim =>
                {
                    // Policy must be set before Submit runs, or reading its Code throws.
                    claim.PolicyCode = Policy.Code;
                    ClaimManager.AddClaim(claim);
                }));
            }
        }
        #endregion Properties

        #region Methods
        protected override void OnSubmitClaimSuccessfully()
        {
            DialogService.ShowMessage(AppResources.ClaimAdded,
                AppResources.LabelAddClaim,
                AppResources.ButtonOK,
                () => Navigator.GoBack((int)ScreenKey.Main));
        }
        #endregion Methods
    }
}
