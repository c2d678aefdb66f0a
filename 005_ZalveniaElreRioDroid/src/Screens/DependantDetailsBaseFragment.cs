/*
 * Builds the shared form for adding or editing a dependant: input views are looked up lazily,
 * titled and configured, the gender, nationality and relationship pickers are filled from the view
 * model, and a back button is put in the header when the view is created. Subclasses decide what
 * the action button does. They call ValidateFields and then GetDependantInfo to turn the form into
 * a Dependant, or SetData to fill the form from one. Picker positions link view and data:
 * GetDependantInfo reads nationality and relationship back by index into the same view model
 * collections that filled the pickers, and reads gender by fixed index into the two-item list. The
 * free-text "other relationship" area opens when the relationship picker moves to the Others
 * entry.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System.Collections.Generic;
    using System.Linq;
    using Android.Runtime;
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Helper;
    using Zalvenia.ElreRio.Droid.Views.Headers;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Zalvenia.ElreRio.Droid.Views.InputFields;
    using Android.OS;
    using Android.Views;
    using Android.Support.V4.Content;
    using Zalvenia.ElreRio.Core.Definition.Enums;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Android.Support.V7.App;
    using Android.Content;
    using System;
    using Zalvenia.ElreRio.Core.Models;
    using Android.App;

    /// <summary>
    /// TViewModel must derive from DependantBaseViewModel, which supplies the nationality and
    /// relationship collections, the current user and the email pattern used below.
    /// </summary>
    public class DependantDetailsBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel>
        where TViewModel : DependantBaseViewModel
    {
        private TextInputField _firstNameTextField;

        private TextInputField _lastNameTextField;

        private TextInputField _nricTextField;

        private DatePickerInputField _dateOfBirthDatePickerField;
        private TextInputField _phoneNumberTextField;
        private TextInputField _emailTextField;
        private SpinnerInputField _genderPickerField;
        private SpinnerInputField _nationalityPickerField;
        private SpinnerInputField _relationshipPickerField;
        private Button _actionButton;
        private TextInputField _stateOtherRelationshipTextField;
        /// <summary>
        /// Reads and writes the visibility of the other-relationship area; Gone removes it from the
        /// layout rather than only hiding it.
        /// </summary>
        public bool HideStateOtherRelationship
        {
            get => StateOtherRelationshipArea.Visibility == ViewStates.Gone;
            set
            {
                if (value)
                {
                    StateOtherRelationshipArea.Visibility = ViewStates.Gone;
                }
                else
                {
                    StateOtherRelationshipArea.Visibility = ViewStates.Visible;
                }
            }
        }
     
        private LinearLayout _stateOtherRelationshipArea;

        /// <summary>
        /// The order matters: index 0 is Male and maps to a true Gender, index 1 is Female and maps
        /// to false, both here and in GetDependantInfo and SetData.
        /// </summary>
        private string[] _genders = { AppResources.Male, AppResources.Female };
        
        protected override int LayoutResource => Resource.Layout.fragment_dependant_details;

        /// <summary>
        /// Configures the fields first, then fills the pickers, then adds the back button;
        /// subclasses call this before setting their own title and button text.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
            SetDataSources();
            AddBackButton();
        }

        /// <summary>
        /// Each handler added here is removed in UnregisterEvents, so both methods must change
        /// together or a handler stays attached.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            RelationshipPickerField.InputView.ItemSelected += OnRelationshipPickerItemSelected;
            ActionButton.Click += OnActionButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            RelationshipPickerField.InputView.ItemSelected -= OnRelationshipPickerItemSelected;
            ActionButton.Click -= OnActionButtonClick;
        }

        /// <summary>
        /// Empty by default; the create and edit screens override it to submit or delete.
        /// </summary>
        protected virtual void OnActionButtonClick(object sender, EventArgs e)
        {
        }
        protected virtual void OnRelationshipPickerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The data source holds localized names, so the test compares against the localized
            // Others text rather than a relationship key.
            if (RelationshipPickerField.DataSource[RelationshipPickerField.CurrentPosition] == AppResources.Others)
            {
                HideStateOtherRelationship = false;
            }
            else
            {
                // Clearing the text keeps GetDependantInfo from sending a stale other-relationship
                // value once another entry is picked.
                StateOtherRelationshipTextField.Value = null;
                HideStateOtherRelationship = true;
            }
        }
        private void SetDataSources()
        {
            var user = ViewModel.GetCurrentUser();
            var nationalitis = ViewModel.Nationalities.Keys.ToList();
            // Picker setup is skipped when the view model has no nationalities.
            if (nationalitis != null && nationalitis.Count > 0 )
            {
                NationalityPickerField.DataSource = nationalitis.ToArray();
                var nationalityPosition = 0;
                if (user != null)
                {
                    // IndexOf returns -1 when the value is absent; for example, a user nationality
                    // not in the list gives -1, which the clamp below turns into position 0.
                    nationalityPosition = nationalitis.IndexOf(user.Nationality);
                }
                else
                {
                    // With no current user, the form starts on the "Singaporean" entry if it
                    // exists.
                    nationalityPosition = nationalitis.IndexOf("Singaporean");
                }
                NationalityPickerField.SetCurrentPosition(nationalityPosition > 0 ? nationalityPosition : 0);
            }
            GenderPickerField.DataSource = _genders;
            // Starts on Male and then moves to the user's gender, if there is a user: true gives
            // 0, false gives 1.
            GenderPickerField.SetCurrentPosition(0);
            if (user != null)
            {
                var genderPosition = user.Gender ? 0 : 1;
                GenderPickerField.SetCurrentPosition(genderPosition);
            }

            // Names are taken in the dictionary's enumeration order, which GetDependantInfo relies
            // on when it maps a position back with ElementAt.
            var relationShipNames = ViewModel.Relationships.Select(c => c.Value.LocalizedName).ToArray();
            RelationshipPickerField.DataSource = relationShipNames;

            // The picker starts at today, but its text is emptied so no date counts as entered;
            // GetDependantInfo and ValidateFields both treat empty text as no date of birth.
            DateOfBirthDatePickerField.SelectedDate = DateTime.Now;
            DateOfBirthDatePickerField.Value = string.Empty;
        }

        private void InitControls()
        {
            FirstNameTextField.Title = AppResources.FirstName;
            LastNameTextField.Title = AppResources.LastName;
            NricTextField.Title = AppResources.NRIC;            
            DateOfBirthDatePickerField.Title = AppResources.DateOfBirth;
            // Today is the latest allowed birth date; ValidateFields checks the selected date
            // against this limit.
            DateOfBirthDatePickerField.MaxDate = DateTime.Now;
            PhoneNumberTextField.Title = AppResources.PhoneNumber;
            EmailTextField.Title = AppResources.Email;
            GenderPickerField.Title = AppResources.Gender;
            NationalityPickerField.Title = AppResources.Nationality;
            RelationshipPickerField.Title = AppResources.Relationship;
            StateOtherRelationshipTextField.Title = AppResources.StateOtherRelationship;


            // Only the first and last names are required; every other field may be left empty.
            FirstNameTextField.IsRequire = true;
            LastNameTextField.IsRequire = true;
            PhoneNumberTextField.InputType = Android.Text.InputTypes.ClassPhone;
            EmailTextField.ValidationPattern = ViewModel.EmailValidationPattern;
            // Email is a text class with the email-address variation, which lets the keyboard
            // offer email keys.
            EmailTextField.InputView.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress;
            // The other-relationship area starts hidden until the relationship handler sees
            // Others.
            HideStateOtherRelationship = true;
        }
        protected void AddBackButton()
        {
            var headerViewModel = HeaderView;

            var leftButtons = new List<ZalveniaHeaderItem>();

            // The left header button returns to the previous screen through Navigator.GoBack.
            var backButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_back, Navigator.GoBack);
            leftButtons.Add(backButton);
            headerViewModel.SetLeftItems(leftButtons);
        }
        protected bool ValidateFields()
        {
            // Old error messages are cleared first, so only errors from this run are shown.
            FirstNameTextField.ErrorTextView.Text = null;
            LastNameTextField.ErrorTextView.Text = null;
            EmailTextField.ErrorTextView.Text = null;
            DateOfBirthDatePickerField.ErrorTextView.Text = null;

            // The non-short-circuit & reads both IsConditionSuccess properties even when the first
            // one fails.
            var isValid = FirstNameTextField.IsConditionSuccess & LastNameTextField.IsConditionSuccess;
            // Email is optional; its format is checked only when something was entered.
            if(!string.IsNullOrEmpty(EmailTextField.Value))
            {
                if(!EmailTextField.IsConditionSuccess)
                {
                    EmailTextField.ErrorTextView.Text = AppResources.LabelEmailFormatInvalid;
                    isValid = false;
                }
            }
            if (!string.IsNullOrEmpty(DateOfBirthDatePickerField.Value))
            {
                // Only whole days are compared, so any time on today's date still passes, while a
                // date after today fails with an error message.
                if (DateOfBirthDatePickerField.SelectedDate.Date > DateOfBirthDatePickerField.MaxDate.Value.Date)
                {
                    DateOfBirthDatePickerField.ErrorTextView.Text = AppResources.IncorrectDOBError;
                    isValid = false;
                }
            }

            return isValid;
        }

        protected Dependant GetDependantInfo()
        {
            // ElementAt maps the picker position back to the dictionary entry and throws if the
            // position is outside the collection, for example when it is empty.
            var nationality = ViewModel.Nationalities.ElementAt(NationalityPickerField.CurrentPosition).Key;
            // The relationship is found by position, and its Key, not its localized name, is
            // stored as RelationshipRole.
            var relationship = ViewModel.Relationships.ElementAt(RelationshipPickerField.CurrentPosition).Value;

            DateTime? dob = null;
            // DOB stays null unless the picker text shows a date.
            if(!string.IsNullOrEmpty(DateOfBirthDatePickerField.Value))
            {
                dob = DateOfBirthDatePickerField.SelectedDate;                
            }
            var dependant = new Dependant()
            {
                FirstName = this.FirstNameTextField.Value,
                LastName = this.LastNameTextField.Value,
                NRIC = this.NricTextField.Value,
                DOB = dob,
                PhoneNumber = this.PhoneNumberTextField.Value,
                Email = this.EmailTextField.Value,
                Gender = this.GenderPickerField.CurrentPosition == 0, // Male = 0, Female = 1
                Nationality = nationality,
                RelationshipRole = relationship.Key,
                OtherRelationshipRole = StateOtherRelationshipTextField.Value,
            };

            return dependant;
        }

        protected void SetData(Dependant model)
        {
            // A null model leaves the form as it is.
            if (model != null)
            {
                FirstNameTextField.Value = model.FirstName;
                LastNameTextField.Value = model.LastName;
                NricTextField.Value = model.NRIC;
                // Fields with no value keep their current contents; a missing DOB leaves the
                // picker date as it is, and a missing gender leaves the picker position as it is.
                if (model.DOB.HasValue)
                {
                    DateOfBirthDatePickerField.SelectedDate = model.DOB.Value;                  
                }
                PhoneNumberTextField.Value = model.PhoneNumber;
                EmailTextField.Value = model.Email;
                if (model.Gender.HasValue)
                {
                    GenderPickerField.SetCurrentPosition(model.Gender.Value ? 0 : 1);
                }
                StateOtherRelationshipTextField.Value = model.OtherRelationshipRole;

                var nationalities = ViewModel.Nationalities.Keys.ToList();
                // Nationality falls back to the index of "Singaporean" unless the model's
                // nationality is in the list.
                var defaultIndex = nationalities.IndexOf("Singaporean");
                if (nationalities.Contains(model.Nationality))
                {
                    defaultIndex = nationalities.IndexOf(model.Nationality);
                }
                NationalityPickerField.SetCurrentPosition(defaultIndex);

                var defaultRelationShipIndex = 0;
                // Relationships are matched by Key here, while the picker shows localized names;
                // both lists come from the same collection in the same order, so index n means the
                // same entry. An unknown role selects position 0.
                var relationShips = ViewModel.Relationships.Select(c => c.Value.Key).ToList();
                if (relationShips.Contains(model.RelationshipRole))
                {
                    defaultRelationShipIndex = relationShips.IndexOf(model.RelationshipRole);
                }
                RelationshipPickerField.SetCurrentPosition(defaultRelationShipIndex);
                StateOtherRelationshipTextField.Value = model.OtherRelationshipRole;
                // The area stays visible only when the stored OtherRelationshipRole text is
                // exactly "Others".
                HideStateOtherRelationship = model.OtherRelationshipRole != "Others";
            }
        }
        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Each view property calls FindViewById on first access and reuses the cached view after
        /// that.
        /// </summary>
        public TextInputField FirstNameTextField => _firstNameTextField ?? (_firstNameTextField = FindViewById<TextInputField>(Resource.Id.first_name_textfield));

        public TextInputField LastNameTextField => _lastNameTextField ?? (_lastNameTextField = FindViewById<TextInputField>(Resource.Id.last_name_textfield));

        public TextInputField NricTextField => _nricTextField ?? (_nricTextField = FindViewById<TextInputField>(Resource.Id.nric_textfield));

        public DatePickerInputField DateOfBirthDatePickerField => _dateOfBirthDatePickerField ?? (_dateOfBirthDatePickerField = FindViewById<DatePickerInputField>(Resource.Id.dob_picker_field));
        
        public TextInputField PhoneNumberTextField => _phoneNumberTextField ?? (_phoneNumberTextField = FindViewById<TextInputField>(Resource.Id.phone_no_textfield));

        public TextInputField EmailTextField => _emailTextField ?? (_emailTextField = FindViewById<TextInputField>(Resource.Id.email_textfield));

        public SpinnerInputField GenderPickerField => _genderPickerField ?? (_genderPickerField = FindViewById<SpinnerInputField>(Resource.Id.gender_picker_field));
        public SpinnerInputField NationalityPickerField => _nationalityPickerField ?? (_nationalityPickerField = FindViewById<SpinnerInputField>(Resource.Id.nationality_picker_field));
        public SpinnerInputField RelationshipPickerField => _relationshipPickerField ?? (_relationshipPickerField = FindViewById<SpinnerInputField>(Resource.Id.relationship_picker_field));
        
        public Button ActionButton => _actionButton ?? (_actionButton = FindViewById<Button>(Resource.Id.action_btn));

        public TextInputField StateOtherRelationshipTextField => _stateOtherRelationshipTextField ?? (_stateOtherRelationshipTextField = FindViewById<TextInputField>(Resource.Id.state_other_relationship_textfield));

        public LinearLayout StateOtherRelationshipArea => _stateOtherRelationshipArea ?? (_stateOtherRelationshipArea = FindViewById<LinearLayout>(Resource.Id.state_other_relationship_area));

    }
}
