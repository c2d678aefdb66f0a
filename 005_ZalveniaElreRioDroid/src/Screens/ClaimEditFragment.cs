/*
 * Edit-claim screen built on the shared claim form. It takes the claim, and optionally the screen
 * to notify, into its view model, titles the header, and on load fills every form field from the
 * claim's stored values.
 */
using System;
using Android.Views;
using Dorveza.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimEditFragment : ClaimBaseFragment<ClaimEditViewModel>
    {
        public ClaimEditFragment()
        {
        }

        public ClaimEditFragment(Claim claim)
        {
            ViewModel.Claim = claim;
        }

        /// <summary>
        /// Item2 is stored as the view model's ClaimScreen. ClaimInfoFragment implements
        /// IClaimScreen and passes itself to the edit command.
        /// </summary>
        public ClaimEditFragment(Tuple<Claim, IClaimScreen> data)
        {
            ViewModel.Claim = data.Item1;
            ViewModel.ClaimScreen = data.Item2;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Title = AppResources.EditClaimHeader;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            if (ViewModel.Claim != null)
            {
                CompanyPolicyNumberDetailItemView.SetItem(ViewModel.Claim.CompanyPolicyNumber);
                // The amount is written as its ToString text into Value, the same property the
                // done handler parses back.
                AmountEditText.Value = ViewModel.Claim.Amount.ToString();
                AttachmentSectionView.ImagesUrl = ViewModel.Claim.ImageUrls;
                AccidentDateEditText.Value = ViewModel.Claim.DateOfAccident;
                OtherNotesEditText.Text = ViewModel.Claim.ClientNote;
            }
        }
    }
}
