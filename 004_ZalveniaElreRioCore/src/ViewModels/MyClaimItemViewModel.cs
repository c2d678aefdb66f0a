/*
 * Formats one claim for a list row and fetches its full details when tapped. Setting Claim fills
 * the display strings ProductName, AgentName and ExpiryDate. NavigateToClaimDetailsCommand then
 * runs the detail request built in InitCommands and opens the agent claim details screen with the
 * result.
 */
using System;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyClaimItemViewModel : BaseViewModel
    {
        public string ProductName { get; set; }
        public string ExpiryDate { get; set; }
        public string AgentName { get; set; }

        private Claim _claim;
        public Claim Claim
        {
            get { return _claim; }
            set
            {
                _claim = value;
                if (_claim != null)
                {
                    // Strips " Insurance" from the category, so "Motor Insurance" becomes "Motor";
                    // a null category yields an empty string.
                    ProductName = _claim.ProductCategory?.Replace(" Insurance", "") ?? "";
                    AgentName = "Managed by " + _claim.AgentName;
                    if(_claim.Status == ClaimStatus.Completed)
                    {
                        // Both branches format SubmittedDate as day, short month and year; only
                        // the prefix depends on whether the status is Completed.
                        ExpiryDate = "Completed on " + _claim.SubmittedDate.ToString("dd MMM yyyy");
                    }
                    else
                    {
                        ExpiryDate = "Submitted on " + _claim.SubmittedDate.ToString("dd MMM yyyy");
                    }
                }
            }
        }

        private ClaimManager _claimManager;
        public ClaimManager ClaimManager => _claimManager ?? (_claimManager = ServiceLocator.Current.GetInstance<ClaimManager>());

        #region Commands
        private RelayCommand _navigateToClaimDetailsCommand;
        private RelayCommandEx<Claim> _getClaimDetailCommand;
        public RelayCommand NavigateToClaimDetailsCommand =>
            _navigateToClaimDetailsCommand ?? (_navigateToClaimDetailsCommand = new RelayCommand(() =>
            {
                _getClaimDetailCommand.ExecuteAsync(this, claim =>
                {
                    // A null detail result means no navigation takes place, and the user stays on
                    // the current screen.
                    if(claim != null) {
                        //Hack to mapping Product Name
                        claim.ProductCategory = Claim.ProductCategory;

                        Navigator.NavigateTo((int)ScreenKey.AgentClaimDetails, claim);
                    }
                }); 
            }));
        #endregion

        protected override void InitCommands()
        {
            _getClaimDetailCommand = new RelayCommandEx<Claim>(() =>
            {
                // When no Claim is set, a null id is passed to GetClaimDetail.
                return ClaimManager.GetClaimDetail(Claim?.ClaimId);
            });
        }
    }
}
