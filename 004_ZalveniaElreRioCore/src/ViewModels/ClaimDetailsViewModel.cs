/*
 * Shows one claim and lets the user delete it. Assigning Claim triggers LoadData, which turns the
 * claim's fields into display text. RemoveClaim asks for confirmation and then runs the remove
 * command asynchronously. When that finishes, a second dialog appears and its OK button navigates
 * back. The remove command is created only in InitCommands, so RemoveClaim depends on that having
 * already run.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClaimDetailsViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Day without a leading zero, abbreviated month name and four-digit year; the month name
        /// follows the current culture.
        /// </summary>
        private const string DateFormat = "d MMM yyyy";
        private GalaSoft.MvvmLight.Command.RelayCommand<string> _removeClaimCommand;
        private Claim _claim;
        private string _otherNotes;
        private List<string> _imageUrls;
        private ClaimManager _claimManager;
        #endregion Fields

        #region Properties
        public Claim Claim
        {
            get => _claim;
            set
            {
                _claim = value;
                // Every assignment re-derives the display text. Assigning null skips the reload,
                // so the previous values stay.
                LoadData();
            }
        }

        /// <summary>
        /// These three are plain properties filled by LoadData. Unlike OtherNotes and ImageUrls,
        /// they raise no change notification.
        /// </summary>
        public string CompanyPolicyNumberDetailText { get; private set; }

        public string CompanyPolicyNumberSubDetailText { get; private set; }

        public string AgentRemarks { get; private set; }

        public string OtherNotes
        {
            get => _otherNotes;
            set => Set(() => OtherNotes, ref _otherNotes, value);
        }

        public List<string> ImageUrls
        {
            get => _imageUrls;
            set => Set(() => ImageUrls, ref _imageUrls, value);
        }
        public ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());
        #endregion Properties

        #region Methods
        private void LoadData()
        {
            if (Claim!=null)
            {
                // A null category becomes "" so the number can be appended. Category "Motor" with
                // number "A12" gives "Motor - A12", and with no number just "Motor". A null
                // category with number "A12" gives " - A12".
                CompanyPolicyNumberDetailText = Claim.ProductCategory??"";
                if (!string.IsNullOrEmpty(Claim.CompanyPolicyNumber))
                    CompanyPolicyNumberDetailText += $" - {Claim.CompanyPolicyNumber}";
                // AppResources.SubmittedOnTemplate must contain a {0} placeholder, which receives
                // the submitted date formatted with DateFormat.
                CompanyPolicyNumberSubDetailText = string.Format(AppResources.SubmittedOnTemplate, Claim.SubmittedDate.ToString(DateFormat));
                AgentRemarks = Claim.AgentRemark;
                ImageUrls = Claim.ImageUrls;
                OtherNotes = Claim.ClientNote;
            }
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            // The command's argument is the claim code passed to RemoveClaim.
            _removeClaimCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(claimCode => ClaimManager.RemoveClaim(claimCode));
        }

        public void RemoveClaim(string claimCode)
        {
            DialogService.ShowMessage(AppResources.RemoveClaimContent,
                AppResources.RemoveClaim,
                AppResources.ButtonOK,
                AppResources.ButtonCancel,
                obj =>
                    {
                        // The removal runs only when the dialog reports true, that is, the first
                        // button (OK) was chosen.
                        if (obj)
                        {
                            // The completion callback shows the deletion notice, and only its OK
                            // button navigates back.
                            _removeClaimCommand.ExecuteAsync(claimCode, this, () => DialogService.ShowMessage(AppResources.DeleteClaimConfirrm,
                                                                                                        AppResources.RemoveClaim,
                                                                                                        AppResources.ButtonOK,
                                                                                                        () => Navigator.GoBack()));
                        }
                    });
        }
        #endregion Methods
    }
}
