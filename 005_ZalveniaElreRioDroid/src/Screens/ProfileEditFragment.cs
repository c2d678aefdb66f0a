/*
 * Edits the current user's profile. LoadData runs the view model's load command, and the binding
 * on ViewModel.CurentUser copies the user's values into the inputs. The done button in the header
 * calls Submit, which clones the user, overwrites the edited fields and passes the result to
 * UpdateProfile with this screen as the validation handler. The view model then calls back through
 * IProfileValidationErrorHandler: StartValidating clears the error texts, and each failure method
 * writes its message under one field.
 */
using Dorveza.Droid.Helpers;
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Form for the signed-in user's own profile. The header's done button sends the edited copy
    /// of the user; the validation messages come back to the fields through this screen.
    /// </summary>
    public class ProfileEditFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, ProfileEditViewModel>, IProfileValidationErrorHandler
    {
        /// <summary>
        /// The order must match the mapping of user.Gender, where true selects index 0 and index 0
        /// yields true.
        /// </summary>
        private readonly string[] _genders = { AppResources.Male, AppResources.Female };
        private TextInputField _firstNameTextField;
        private TextInputField _lastNameTextField;
        private TextInputField _nricTextField;
        private TextInputField _phoneNumberTextField;
        private TextInputField _emailTextField;
        private DatePickerInputField _dateOfBirthDatePickerField;
        private SpinnerInputField _genderPickerField;

        protected override int LayoutResource => Resource.Layout.fragment_profile_edit;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.Title = AppResources.LabelEditProfile;
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_back, Navigator.GoBack)
            });
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_done, Submit)
            });
            FirstNameTextField.Title = AppResources.FirstName;
            LastNameTextField.Title = AppResources.LastName;
            NricTextField.Title = AppResources.NRIC;
            PhoneNumberTextField.Title = AppResources.PhoneNumber;
            // The phone input type gives the keyboard for phone numbers.
            PhoneNumberTextField.InputType = Android.Text.InputTypes.ClassPhone;
            EmailTextField.Title = AppResources.Email;
            DateOfBirthDatePickerField.Title = AppResources.DateOfBirth;
            // Taken when the form is built, so no later date can be picked.
            DateOfBirthDatePickerField.MaxDate = DateTime.Now;
            GenderPickerField.Title = AppResources.Gender;
            GenderPickerField.DataSource = _genders;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Null is the command parameter; the fields are filled only when CurentUser changes,
            // through the binding below.
            ViewModel.LoadUserCommand.Execute(null);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.CurentUser).WhenSourceChanges(() =>
            {
                var user = ViewModel.CurentUser;
                // A null user leaves the fields as they are.
                if (user == null)
                {
                    return;
                }

                FirstNameTextField.Value = user.FirstName;
                LastNameTextField.Value = user.LastName;
                NricTextField.Value = user.NRIC;
                PhoneNumberTextField.Value = user.PhoneNumber;
                EmailTextField.Value = user.Email;
                DateOfBirthDatePickerField.SelectedDate = user.DOB;
                // Male is position 0, female 1.
                GenderPickerField.SetCurrentPosition(user.Gender ? 0 : 1);
            }).AttachTo(_bindings);
        }

        /// <summary>
        /// Fields this form does not show keep the values of the current user.
        /// </summary>
        private void Submit()
        {
            var user = ViewModel.CurentUser.CloneJson();
            user.FirstName = FirstNameTextField.Value;
            user.LastName = LastNameTextField.Value;
            user.NRIC = NricTextField.Value;
            user.PhoneNumber = PhoneNumberTextField.Value;
            user.Email = EmailTextField.Value;
            user.DOB = DateOfBirthDatePickerField.SelectedDate;
            // True only at position 0, so any other position, here female, gives false.
            user.Gender = GenderPickerField.CurrentPosition == 0;
            // This screen is passed as ValidationErrorHandler, so the view model reports field
            // errors straight back to these inputs.
            ViewModel.UpdateProfile(new ProfileEditModel { User = user, ValidationErrorHandler = this });
        }

        #region IProfileValidationErrorHandler

        /// <summary>
        /// Clears all six error texts before a new check, so messages from an earlier submit do not
        /// stay; the gender field has no error text.
        /// </summary>
        public void StartValidating()
        {
            FirstNameTextField.ErrorTextView.Text = null;
            LastNameTextField.ErrorTextView.Text = null;
            EmailTextField.ErrorTextView.Text = null;
            PhoneNumberTextField.ErrorTextView.Text = null;
            NricTextField.ErrorTextView.Text = null;
            DateOfBirthDatePickerField.ErrorTextView.Text = null;
        }

        /// <summary>
        /// Each failure method sets the message under one field until the next StartValidating
        /// clears it.
        /// </summary>
        public void OnValidateFirstNameFailed(string message) => FirstNameTextField.ErrorTextView.Text = message;

        public void OnValidateLastNameFailed(string message) => LastNameTextField.ErrorTextView.Text = message;

        public void OnValidateEmailFailed(string message) => EmailTextField.ErrorTextView.Text = message;

        public void OnValidatePhoneNumberFailed(string message) => PhoneNumberTextField.ErrorTextView.Text = message;

        public void OnValidateNRICFailed(string message) => NricTextField.ErrorTextView.Text = message;

        public void OnValidateDOBFailed(string message) => DateOfBirthDatePickerField.ErrorTextView.Text = message;

        #endregion

        /// <summary>
        /// Each property caches its input field after the first lookup by id.
        /// </summary>
        public TextInputField FirstNameTextField => _firstNameTextField ?? (_firstNameTextField = FindViewById<TextInputField>(Resource.Id.fragment_profile_edit_firstNameInput));
        public TextInputField LastNameTextField => _lastNameTextField ?? (_lastNameTextField = FindViewById<TextInputField>(Resource.Id.fragment_profile_edit_lastNameInput));
        public TextInputField NricTextField => _nricTextField ?? (_nricTextField = FindViewById<TextInputField>(Resource.Id.fragment_profile_edit_nricInput));
        public TextInputField PhoneNumberTextField => _phoneNumberTextField ?? (_phoneNumberTextField = FindViewById<TextInputField>(Resource.Id.fragment_profile_edit_phoneNumberInput));
        public TextInputField EmailTextField => _emailTextField ?? (_emailTextField = FindViewById<TextInputField>(Resource.Id.fragment_profile_edit_emailInput));
        public DatePickerInputField DateOfBirthDatePickerField => _dateOfBirthDatePickerField ?? (_dateOfBirthDatePickerField = FindViewById<DatePickerInputField>(Resource.Id.fragment_profile_edit_dobInput));
        public SpinnerInputField GenderPickerField => _genderPickerField ?? (_genderPickerField = FindViewById<SpinnerInputField>(Resource.Id.fragment_profile_edit_genderInput));
    }
}
