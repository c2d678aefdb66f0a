/*
 * Shows a referral form with four required text fields and submits their values as an Agent
 * through the view model's SubmitCommand. Both the header tick button and the submit button call
 * SubmitReferral, which proceeds only when every field reports its condition as met. Fields are
 * found by resource id on first access and cached, so they are usable only after the layout
 * exists.
 */
using System.Collections.Generic;
using Android.Text;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ReferAgentFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, Core.ViewModels.ReferAgentViewModel>
    {
        private TextInputField _managerNameInputField;
        private TextInputField _contactNumberInputField;
        private TextInputField _contactEmailInputField;
        private TextInputField _reasonForReferralInputFied;
        private Button _submitButton;

        protected override int LayoutResource => Resource.Layout.view_refer_agent;

        #region VIEW
        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            HeaderView.Title = AppResources.LabelReferAgent;
            // The back icon calls Navigator.GoBack directly instead of going through the view
            // model.
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>
                {
                    ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.icon_back_black, Navigator.GoBack)
                });
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>
                {
                    ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.icon_tick, SubmitReferral)
                });

            ManagerNameInputField.Title = AppResources.ManagerName;
            ManagerNameInputField.SetSingleLine(true);
            ManagerNameInputField.IsRequire = true;

            ContactNumberInputField.Title = AppResources.ContactNumber;
            ContactNumberInputField.IsRequire = true;
            ContactNumberInputField.InputType = InputTypes.ClassPhone;

            ContactEmailInputField.Title = AppResources.ContactEmail;
            ContactEmailInputField.IsRequire = true;
            ContactEmailInputField.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            ContactEmailInputField.ValidationPattern = "^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$";

            ReasonForReferralInputField.Title = AppResources.ReasonForReferral;
            ReasonForReferralInputField.IsRequire = true;
            // Five lines gives the free-text reason a taller box than the single-line fields.
            ReasonForReferralInputField.Lines = 5;
            SubmitButton.Text = AppResources.ButtonSubmitReferral;

            InitEvent();
        }

        private void InitEvent()
        {
            SubmitButton.Click += (sender, e) => SubmitReferral();
        }

        private void SubmitReferral()
        {
            if (CheckCondition())
            {
                // The manager name is sent as the agent's LastName; no first name is set.
                ViewModel.SubmitCommand.Execute(new Agent()
                {
                    LastName = ManagerNameInputField.Value,
                    PhoneNumber = ContactNumberInputField.Value,
                    Email = ContactEmailInputField.Value,
                    ReasonForReferral = ReasonForReferralInputField.Value,
                });
            }
        }

        private bool CheckCondition()
        {
            // Every field's check is read into a local first, so each one runs even when an
            // earlier field has already failed.
            var isManageNameConditionSuccess = ManagerNameInputField.IsConditionSuccess;
            var isContactNumberConditionSuccess = ContactNumberInputField.IsConditionSuccess;
            var isContactEmailConditionSuccess = ContactEmailInputField.IsConditionSuccess;
            var isReasonConditionSuccess = ReasonForReferralInputField.IsConditionSuccess;

            if (isReasonConditionSuccess
                && isManageNameConditionSuccess
                && isContactEmailConditionSuccess
                && isContactNumberConditionSuccess)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Public lazy lookups share the same cache-on-first-use pattern; each returns whatever
        /// FindViewById finds for its id.
        /// </summary>
        public TextInputField ManagerNameInputField => _managerNameInputField ?? (_managerNameInputField = FindViewById<TextInputField>(Resource.Id.inputField_managerName));
        public TextInputField ContactNumberInputField => _contactNumberInputField ?? (_contactNumberInputField = FindViewById<TextInputField>(Resource.Id.inputfield_contactNumber));
        public TextInputField ContactEmailInputField => _contactEmailInputField ?? (_contactEmailInputField = FindViewById<TextInputField>(Resource.Id.inputField_contactEmail));
        public TextInputField ReasonForReferralInputField => _reasonForReferralInputFied ?? (_reasonForReferralInputFied = FindViewById<TextInputField>(Resource.Id.inputField_reasonForReferral));
        public Button SubmitButton => _submitButton ?? (_submitButton = FindViewById<Button>(Resource.Id.button_submitReferral));

        /// <summary>
        /// This screen submits through SubmitCommand directly, so it needs no bindings.
        /// </summary>
        protected override void SetBindings()
        {
        }

        #endregion
    }
}
