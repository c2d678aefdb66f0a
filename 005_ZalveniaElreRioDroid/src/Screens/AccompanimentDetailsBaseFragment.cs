/*
 * Provides the form for entering a person's first and last name, email, phone number, NRIC and
 * relationship, shared by an add screen and an edit screen. When the view is created, the fields
 * get their labels, input types and validation patterns, and the relationship spinner is filled
 * from ViewModel.Relationships. The header gets a back button and a check button, and the check
 * button calls the virtual UpdateTrustedIndividual. The add and edit subclasses override it to
 * validate the fields, build an Accompaniment from them, store it on the view model and call add
 * or update. The edit screen also fills the form from the object passed to LoadData.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Enums;

using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.InputFields;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AccompanimentDetailsBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel> where TViewModel : AccompanimentBaseViewModel
    {
        /// <summary>
        /// Backing fields for the properties below, each filled on first access.
        /// </summary>
        private TextInputField _firstNameInputField, _lastNameInputField, _emailInputField, _phoneNumberInputField, _nricInputField;
        private SpinnerInputField _relationshipInputField;

        /// <summary>
        /// Finds the view on first use and caches it, so the layout must already be inflated before
        /// any of these properties is read.
        /// </summary>
        public TextInputField FirstNameInputField => _firstNameInputField ?? (_firstNameInputField = FindViewById<TextInputField>(Resource.Id.input_fist_name));

        public TextInputField LastNameInputField => _lastNameInputField ?? (_lastNameInputField = FindViewById<TextInputField>(Resource.Id.input_last_name));

        public TextInputField EmailInputField => _emailInputField ?? (_emailInputField = FindViewById<TextInputField>(Resource.Id.input_email));

        public TextInputField PhoneNumberInputField => _phoneNumberInputField ?? (_phoneNumberInputField = FindViewById<TextInputField>(Resource.Id.input_phone_number));

        public TextInputField NricInputField => _nricInputField ?? (_nricInputField = FindViewById<TextInputField>(Resource.Id.input_nric));

        public SpinnerInputField RelationshipInputField => _relationshipInputField ?? (_relationshipInputField = FindViewById<SpinnerInputField>(Resource.Id.input_relationship));

        protected override int LayoutResource => Resource.Layout.fragment_qa_details;

        /// <summary>
        /// The header's right item is created here, so the submit path exists only after the view
        /// has been created.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
            SetDataSources();
            AddBackButton();
            AddSubmitButton();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
        }

        /// <summary>
        /// The spinner shows the localized names in the enumeration order of
        /// ViewModel.Relationships. GetAccompanimentInfo maps a selected name back to its key, and
        /// SetData maps a key to a position using this same order.
        /// </summary>
        private void SetDataSources()
        {
            RelationshipInputField.DataSource = ViewModel.Relationships.Select(arg => arg.Value.LocalizedName).ToArray();
        }

        private void InitControls()
        {
            HeaderView.Title = AppResources.AddTrustedTitle;
            FirstNameInputField.Title = AppResources.FirstName;
            LastNameInputField.Title = AppResources.LastName;
            NricInputField.Title = AppResources.NRIC;
            PhoneNumberInputField.Title = AppResources.PhoneNumber;
            EmailInputField.Title = AppResources.Email;
            RelationshipInputField.Title = AppResources.Relationship;

            // Only the two name fields are marked required; email and NRIC are checked by
            // ValidateFields only when they are not empty.
            FirstNameInputField.IsRequire = true;
            LastNameInputField.IsRequire = true;

            FirstNameInputField.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPersonName;
            LastNameInputField.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPersonName;
            NricInputField.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationShortMessage;
            PhoneNumberInputField.InputType = Android.Text.InputTypes.ClassPhone;

            // These patterns come from the view model; ValidateFields reads the email and NRIC
            // fields' IsConditionSuccess.
            EmailInputField.ValidationPattern = ViewModel.EmailValidationPattern;
            NricInputField.ValidationPattern = ViewModel.NRICValidationPattern;
            ((TextView)EmailInputField.InputView).InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress;
        }

        protected void AddBackButton()
        {
            // The image button calls Navigator.GoBack when tapped.
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>{
                    ZalveniaHeaderItem.CreateImageButton(global::Android.App.Application.Context, Resource.Drawable.back_button_1, Navigator.GoBack),
                });
        }

        protected void AddSubmitButton()
        {
            // The check icon calls UpdateTrustedIndividual, which does nothing here; each subclass
            // supplies the add or update action.
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>{
                    ZalveniaHeaderItem.CreateImageButton(global::Android.App.Application.Context, Resource.Drawable.add_onfirm_check_icon, UpdateTrustedIndividual),
                });
        }

        protected virtual void UpdateTrustedIndividual()
        {
            
        }

        /// <summary>
        /// Clears the four error texts first, so a message from an earlier attempt does not remain.
        /// It returns true only when both name fields pass, and each of email and NRIC is either
        /// empty or passes its check. For example, valid names with the email "abc" failing its
        /// pattern sets the email error and returns false.
        /// </summary>
        protected bool ValidateFields()
        {
            ((TextView)FirstNameInputField.ErrorTextView).Text = null;
            ((TextView)LastNameInputField.ErrorTextView).Text = null;
            ((TextView)EmailInputField.ErrorTextView).Text = null;
            ((TextView)NricInputField.ErrorTextView).Text = null;

            // The local holds true when the fields are valid. The non-short-circuit & reads both
            // properties even when the first is false.
            bool isErrors = FirstNameInputField.IsConditionSuccess & LastNameInputField.IsConditionSuccess;

            // An empty email skips the format check, so the field stays optional.
            if (!string.IsNullOrEmpty(EmailInputField.Value) && !EmailInputField.IsConditionSuccess)
            {
                ((TextView)EmailInputField.ErrorTextView).Text = AppResources.LabelEmailFormatInvalid;
                isErrors = false;
            }

            // Same rule as email: an NRIC is checked only when one is entered.
            if (!string.IsNullOrEmpty(NricInputField.Value) && !NricInputField.IsConditionSuccess)
            {
                ((TextView)NricInputField.ErrorTextView).Text = AppResources.IncorrectNRICFormat;
                isErrors = false;
            }

            return isErrors;
        }

        /// <summary>
        /// Builds a new model from the current field values, so AccompanimentId is left unset here.
        /// The relationship key is found by matching the spinner's localized text back to
        /// ViewModel.Relationships. If no entry matches, FirstOrDefault yields the key type's
        /// default. If two entries share a name, the first in order wins.
        /// </summary>
        protected Accompaniment GetAccompanimentInfo()
        {
            var model = new Accompaniment
            {
                FirstName = FirstNameInputField.Value,
                LastName = LastNameInputField.Value,
                NRIC = NricInputField.Value,
                PhoneNumber = PhoneNumberInputField.Value,
                Email = EmailInputField.Value,
                Relationship = ViewModel.Relationships.Where(arg => arg.Value.LocalizedName == RelationshipInputField.Value).Select(arg => arg.Value.Key).FirstOrDefault()
            };

            return model;
        }

        /// <summary>
        /// A null model leaves every field as it is.
        /// </summary>
        protected void SetData(Accompaniment model)
        {
            if (model != null)
            {
                FirstNameInputField.Value = model.FirstName;
                LastNameInputField.Value = model.LastName;
                NricInputField.Value = model.NRIC;
                PhoneNumberInputField.Value = model.PhoneNumber;
                EmailInputField.Value = model.Email;

                // If the model's key is not in the list, the spinner falls back to position 0, the
                // first relationship.
                var relationshipPosition = 0;

                // Keys are taken in the same order as the spinner's names, so an index here equals
                // a spinner position. For keys [A, B, C] and model key B, the position is 1.
                var relationshipsKeys = ViewModel.Relationships.Select(arg => arg.Value.Key).ToList();

                // The Contains check comes first because IndexOf returns -1 for a missing key.
                if (relationshipsKeys.Contains(model.Relationship))
                {
                    relationshipPosition = relationshipsKeys.IndexOf(model.Relationship);
                }

                RelationshipInputField.SetCurrentPosition(relationshipPosition);
            }
        }

        protected override void SetBindings()
        {

        }
    }

    /// <summary>
    /// Add screen: creates a new record from the form.
    /// </summary>
    public class AccompanimentDetailsAddFragment : AccompanimentDetailsBaseFragment<AccompanimentAddViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
        }

        protected override void UpdateTrustedIndividual()
        {
            // Nothing happens while validation fails. Otherwise the form's model is stored on the
            // view model before AddAccompaniment is called.
            if (ValidateFields())
            {
                var Accompaniment = GetAccompanimentInfo();

                ViewModel.Accompaniment = Accompaniment;

                ViewModel.AddAccompaniment();
            }
        }
    }

    /// <summary>
    /// Edit screen: starts with the record passed to LoadData and saves changes to it.
    /// </summary>
    public class AccompanimentDetailsEditFragment : AccompanimentDetailsBaseFragment<AccompanimentEditViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
        }

        protected override void UpdateTrustedIndividual()
        {
            if (ValidateFields())
            {
                var accompaniment = GetAccompanimentInfo();
                // GetAccompanimentInfo leaves the id unset, so it is copied from the loaded record
                // before that record is replaced. This needs ViewModel.Accompaniment to be
                // non-null, which LoadData sets from its argument.
                accompaniment.AccompanimentId = ViewModel.Accompaniment.AccompanimentId;

                ViewModel.Accompaniment = accompaniment;

                ViewModel.UpdateAccompaniment();
            }
        }

        /// <summary>
        /// The argument is cast with as, so an object that is not an Accompaniment becomes null and
        /// SetData leaves the form blank. base.LoadData runs afterwards in every case.
        /// </summary>
        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                ViewModel.Accompaniment = arg as Accompaniment;
                SetData(ViewModel.Accompaniment);
            }

            base.LoadData(arg);
        }
    }
}
