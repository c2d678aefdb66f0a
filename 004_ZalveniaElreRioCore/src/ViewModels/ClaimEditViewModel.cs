/*
 * Resubmits an edited claim under the existing claim's code. On completion it shows a message
 * whose OK button navigates back. It then asks the calling ClaimScreen to refresh with the Claim
 * property and drops the screen reference.
 */
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClaimEditViewModel : ClaimBaseViewModel
    {
        #region Fields
        private RelayCommand<Claim> _submitCommand;
        #endregion Fields

        #region Properties
        public Claim Claim { get; set; }

        public IClaimScreen ClaimScreen { get; set; }

        protected override RelayCommand<Claim> SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new RelayCommand<Claim>(claim =>
                {
                    // Claim must be set before Submit. Copying its Code onto the submitted object
                    // makes EditClaim target that existing record.
                    claim.Code = Claim.Code;
                    ClaimManager.EditClaim(claim);
                }));
            }
        }
        #endregion Properties

        #region Methods
        protected override void OnSubmitClaimSuccessfully()
        {
            DialogService.ShowMessage(AppResources.ClaimUpdated,
                AppResources.LabelEditClaim,
                AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                    // The screen is refreshed with the Claim property, not the object that was
                    // submitted.
                    ClaimScreen?.UpdateScreen(Claim);
                    // Clearing the reference makes the refresh happen once and stops this view
                    // model from holding onto the screen.
                    ClaimScreen = null;
                });
        }
        #endregion Methods
    }
}
