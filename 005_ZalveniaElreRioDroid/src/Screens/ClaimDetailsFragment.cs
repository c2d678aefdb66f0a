/*
 * Read-only claim details screen. When the view is created it titles and styles its sections. On
 * load it fills the policy number, the submitted date and the agent remarks from the view model,
 * and bindings keep the notes and attachment images in step. The remove button sends the current
 * claim's code to the view model. As an IClaimScreen it accepts a replacement claim, which only
 * replaces the view model's claim; the texts set in LoadData are not set again.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using GalaSoft.MvvmLight.Helpers;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimDetailsFragment : BaseFragment<ClaimDetailsViewModel>, IClaimScreen
    {
        /// <summary>
        /// Each view property runs FindViewById until the view is found, then returns the cached
        /// instance.
        /// </summary>
        protected SectionView CompanyPolicyNumberSectionView => _companyPolicyNumberSectionView ?? (_companyPolicyNumberSectionView = FindViewById<SectionView>(Resource.Id.companyPolicyNumberSectionView));
        SectionView _companyPolicyNumberSectionView;

        protected AppCompatTextView CompanyPolicyNumberTextView => _companyPolicyNumberTextView ?? (_companyPolicyNumberTextView = FindViewById<AppCompatTextView>(Resource.Id.textViewCompanyPolicyNumberDetail));
        AppCompatTextView _companyPolicyNumberTextView;

        protected AppCompatTextView SubmittedDateTextView => _submittedDateTextView ?? (_submittedDateTextView = FindViewById<AppCompatTextView>(Resource.Id.textViewSubmittedDateDetail));
        AppCompatTextView _submittedDateTextView;

        protected DetailItemView AgentRemarksDetailItemView => _agentRemarksDetailItemView ?? (_agentRemarksDetailItemView = FindViewById<DetailItemView>(Resource.Id.detailItemViewAgentRemarks));
        DetailItemView _agentRemarksDetailItemView;

        protected DetailItemView OtherNotesDetailItemView => _otherNotesDetailItemView ?? (_otherNotesDetailItemView = FindViewById<DetailItemView>(Resource.Id.detailItemViewOtherNotes));
        DetailItemView _otherNotesDetailItemView;

        /// <summary>
        /// The layout's generic action button serves as the remove button on this screen.
        /// </summary>
        protected AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.buttonAction));
        AppCompatButton _removeButton;

        protected AttachmentSectionView AttachmentSectionView => _attachmentSectionView ?? (_attachmentSectionView = FindViewById<AttachmentSectionView>(Resource.Id.attachmentSectionView));
        AttachmentSectionView _attachmentSectionView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.fragment_claim_detail;
            }
        }

        public ClaimDetailsFragment()
        {
        }

        /// <summary>
        /// The claim goes straight onto the view model, which LoadData and the bindings read.
        /// </summary>
        public ClaimDetailsFragment(Claim claim)
        {
            ViewModel.Claim = claim;
        }

        /// <summary>
        /// These three values are written once per load, and UpdateScreen does not write them
        /// again. The submitted-date label takes the view model's CompanyPolicyNumberSubDetailText.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            CompanyPolicyNumberTextView.Text = ViewModel.CompanyPolicyNumberDetailText;
            SubmittedDateTextView.Text = ViewModel.CompanyPolicyNumberSubDetailText;
            AgentRemarksDetailItemView.SetItem(ViewModel.AgentRemarks);
        }

        /// <summary>
        /// Unlike the claim form, this does not call a base OnCreatedView; it only titles and
        /// styles the views and hides the policy number section's right button.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews();
        }

        private void InitViews()
        {
            RemoveButton.Text = AppResources.ButtonRemoveClaim;
            RemoveButton.WithDeleteStyle();

            CompanyPolicyNumberSectionView.Title = AppResources.CompanyPolicyNumber;
            CompanyPolicyNumberSectionView.RightButton.Visibility = ViewStates.Gone;
            CompanyPolicyNumberTextView.SetDetailStyle();

            SubmittedDateTextView.SetSubDetailStyle();

            AgentRemarksDetailItemView.Title = AppResources.AgentRemarks;
            AttachmentSectionView.Title = AppResources.Attachments;
            // This screen sets IsDetail on the attachment section, while the claim form sets
            // HasDocument false instead.
            AttachmentSectionView.IsDetail = true;
            OtherNotesDetailItemView.Title = AppResources.OtherNotes;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            RemoveButton.Click += OnRemoveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            RemoveButton.Click -= OnRemoveButtonClick;
        }

        /// <summary>
        /// Uses the code of whatever claim the view model holds when the button is clicked, so
        /// after UpdateScreen it is the replacement claim's code.
        /// </summary>
        void OnRemoveButtonClick(object sender, EventArgs e)
        {
            ViewModel.RemoveClaim(ViewModel.Claim.Code);
        }

        /// <summary>
        /// Each binding reruns its setter when the view model property changes. Bindings are
        /// collected in the inherited _bindings list.
        /// </summary>
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.OtherNotes)
                .WhenSourceChanges(() =>
                {
                    OtherNotesDetailItemView.SetItem(ViewModel.OtherNotes);
                }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.ImageUrls)
                .WhenSourceChanges(() =>
                {
                    AttachmentSectionView.ImagesUrl = ViewModel.ImageUrls;
                }).AttachTo(_bindings);
        }

        /// <summary>
        /// ClaimInfoFragment calls this on its first tab after fetching the claim again.
        /// </summary>
        public void UpdateScreen(Claim claim)
        {
            ViewModel.Claim = claim;
        }
    }
}
