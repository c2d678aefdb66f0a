/*
 * Shared claim form used to create and edit a claim: it inflates the claim form layout, titles its
 * sections, puts back and done buttons in the header, and checks the amount field as the user
 * types. Views are looked up by id on first use and cached. On done, the amount is validated again
 * to refresh its error label, then parsed. Only a positive parsed amount leads to a Claim, built
 * from the amount, attachment, accident date and notes, being handed to the view model's Submit.
 * Subclasses set the header title and fill the fields from their own view model data.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The constraint ties the view model to ClaimBaseViewModel, which supplies the Submit call
    /// used on done; the header type is fixed to QADetailsHeader for every claim form.
    /// </summary>
    public abstract class ClaimBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<Views.Headers.QADetailsHeader, TViewModel> where TViewModel : ClaimBaseViewModel
    {
        /// <summary>
        /// Each view property calls FindViewById only while its backing field is null. A found view
        /// is kept for every later access, but a null result is not cached, so the lookup runs
        /// again next time.
        /// </summary>
        protected DetailItemView CompanyPolicyNumberDetailItemView => _companyPolicyNumberDetailItemView ?? (_companyPolicyNumberDetailItemView = FindViewById<DetailItemView>(Resource.Id.detailItemViewCompanyPolicyNumber));
        private DetailItemView _companyPolicyNumberDetailItemView;
        protected SectionView AmountSectionView => _amountSectionView ?? (_amountSectionView = FindViewById<SectionView>(Resource.Id.amountSectionView));
        private SectionView _amountSectionView;
        protected EditText AmountEditText => _amountEditText ?? (_amountEditText = FindViewById<EditText>(Resource.Id.amountEditText));
        private EditText _amountEditText;
        protected AttachmentSectionView AttachmentSectionView => _attachmentSectionView ?? (_attachmentSectionView = FindViewById<AttachmentSectionView>(Resource.Id.attachmentSectionView));
        private AttachmentSectionView _attachmentSectionView;
        protected SectionView AccidentDateSectionView => _accidentDateSectionView ?? (_accidentDateSectionView = FindViewById<SectionView>(Resource.Id.accidentDateSectionView));
        private SectionView _accidentDateSectionView;
        protected DateEditText AccidentDateEditText => _accidentDateEditText ?? (_accidentDateEditText = FindViewById<DateEditText>(Resource.Id.accidentDateEditText));
        private DateEditText _accidentDateEditText;
        protected SectionView OtherNotesSectionView => _otherNotesSectionView ?? (_otherNotesSectionView = FindViewById<SectionView>(Resource.Id.otherNotesSectionView));
        private SectionView _otherNotesSectionView;
        protected AppCompatEditText OtherNotesEditText => _otherNotesEditText ?? (_otherNotesEditText = FindViewById<AppCompatEditText>(Resource.Id.otherNotesEditText));
        private AppCompatEditText _otherNotesEditText;
        protected AppCompatTextView AmountErrorTextView => _amountErrorTextView ?? (_amountErrorTextView = FindViewById<AppCompatTextView>(Resource.Id.amountErrorTextView));
        private AppCompatTextView _amountErrorTextView;

        /// <summary>
        /// The create and edit screens both inflate this one layout, so every id looked up above
        /// must exist in fragment_claim_form.
        /// </summary>
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.fragment_claim_form;
            }
        }

        /// <summary>
        /// Views are initialised before the header. Subclasses call this base method first and set
        /// HeaderView.Title after it returns.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            Initialize(inflater.Context);
        }

        private void Initialize(Context context)
        {
            InitViews(context);
            InitHeaders(context);
        }

        /// <summary>
        /// Each header side gets a new one-item list: a back icon on the left and a done icon on
        /// the right. The method is virtual, so a subclass can replace both buttons.
        /// </summary>
        protected virtual void InitHeaders(Context context)
        {
            var backButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.ic_back, OnBackButtonClicked);
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem> { backButton });

            var doneButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.ic_done, OnDoneButtonClicked);
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem> { doneButton });
        }

        protected virtual void OnBackButtonClicked()
        {
            Navigator.GoBack();
        }

        /// <summary>
        /// This first validation only refreshes the error label; its outcome does not decide
        /// whether anything is submitted.
        /// </summary>
        protected virtual void OnDoneButtonClicked()
        {
            ValidateAmountValue(AmountEditText.Text);

            double amountResultValue;
            // Parsing uses AmountEditText.Value while validation used .Text; submission rests only
            // on this parse. A value of zero or less parses but is not submitted, and the
            // error label stays showing.
            var isAmountCorrectFormat = double.TryParse(AmountEditText.Value, out amountResultValue);
            // Example: "0" parses to 0, fails the > 0 test and nothing is submitted; "12" gives a
            // Claim with Amount 12. Text that does not parse also submits nothing.
            if (isAmountCorrectFormat && amountResultValue > 0)
            {
                // The accident date comes from the DateEditText Value property, while the notes
                // come from the plain Text of their field.
                Claim claim = new Claim
                {
                    Amount = amountResultValue,
                    Attachment = AttachmentSectionView.FileData,
                    DateOfAccident = AccidentDateEditText.Value,
                    ClientNote = OtherNotesEditText.Text,
                };

                ViewModel.Submit(claim);
            }
        }

        /// <summary>
        /// Sets the section titles from AppResources and starts the attachment section with
        /// HasDocument false. The amount error label only gets its style here; ValidateAmountValue
        /// decides whether it is shown.
        /// </summary>
        private void InitViews(Context context)
        {
            CompanyPolicyNumberDetailItemView.Title = AppResources.CompanyPolicyNumber;

            AmountSectionView.Title = AppResources.ClaimAmount;

            AttachmentSectionView.Title = AppResources.Attachments;
            AttachmentSectionView.HasDocument = false;

            AccidentDateSectionView.Title = AppResources.DateOfAccident;

            OtherNotesSectionView.Title = AppResources.OtherNotes;
            OtherNotesEditText.WithMultipleLineDescriptionStyle();

            AmountErrorTextView.WithErrorStyle();
        }

        /// <summary>
        /// The TextChanged handler is added after the base registration. UnregisterEvents removes
        /// it, so each registration is matched by one removal.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            AmountEditText.TextChanged += OnAmountEditTextTextChanged;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            AmountEditText.TextChanged -= OnAmountEditTextTextChanged;
        }

        /// <summary>
        /// Every text change revalidates the whole current text, so the error label follows the
        /// field as the user types.
        /// </summary>
        protected virtual void OnAmountEditTextTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            ValidateAmountValue(AmountEditText.Text);
        }

        /// <summary>
        /// Shows the label with one of three messages, otherwise hides it. Null or empty text gives
        /// the required message, text that does not parse gives the format message, and a value of
        /// zero or less gives the larger-than-zero message. Example: "abc" gives the format error,
        /// "-3" gives the larger-than-zero error, and "7" hides the label.
        /// </summary>
        private void ValidateAmountValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                AmountErrorTextView.Text = string.Format(AppResources.RequiredErrorTemplate, AppResources.ClaimAmount);
                SetAmountErrorHidden(false);
            }
            else
            {
                double amountResultValue = 0;
                var isAmountCorrectFormat = double.TryParse(value, out amountResultValue);
                if (isAmountCorrectFormat)
                {
                    // The early returns keep the hide call at the end from clearing a message that
                    // was just set.
                    if (amountResultValue <= 0)
                    {
                        AmountErrorTextView.Text = string.Format(AppResources.LargerThanZeroErrorTemplate, AppResources.ClaimAmount);
                        SetAmountErrorHidden(false);
                        return;
                    }
                }
                else
                {
                    AmountErrorTextView.Text = AppResources.IncorrectAmountFormatError;
                    SetAmountErrorHidden(false);
                    return;
                }

                // Reached only when the text parsed to a number greater than zero.
                SetAmountErrorHidden(true);
            }
        }

        /// <summary>
        /// The argument means hidden: true sets Gone, so the label takes no space, and false sets
        /// Visible. Every caller passes false together with an error message and true to clear it.
        /// </summary>
        private void SetAmountErrorHidden(bool visible)
        {
            if (visible)
            {
                AmountErrorTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                AmountErrorTextView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Left empty because this form reads its fields directly when done is pressed.
        /// </summary>
        protected override void SetBindings()
        {
        }
    }
}
