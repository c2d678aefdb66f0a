/*
 * Builds a vehicle form from nine views that are looked up by id in the fragment_vehicle_details
 * layout, and moves data between those views and a Vehicle model. OnCreatedView adds the back
 * button and the field titles. Subclasses call base first and then style the action button.
 * GetVehicleInfo reads the fields into a new Vehicle, SetData writes a Vehicle into them, and
 * ValidateFields allows submission only on the plate number's state. The action button's click is
 * attached in RegisterEvents and detached in UnregisterEvents, and it goes to the virtual
 * OnActionButtonClick, which subclasses fill in.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Shared form for adding and editing a vehicle. Subclasses set the header, the action
    /// button's role and what a click does.
    /// </summary>
    public abstract class VehicleDetailsBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel>
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// Each field stays null until the matching property below first looks up its view, and
        /// then holds that view for later reads.
        /// </summary>
        private TextInputField _plateNumberTextField;
        private TextInputField _makeTextField;
        private TextInputField _modelTextField;
        private TextInputField _engineNumberTextField;
        private TextInputField _ncdTextField;
        private DatePickerInputField _registrationDateField;
        private DatePickerInputField _manufactureDateField;
        private Button _actionButton;
        private Button _checkDocButton;

        protected override int LayoutResource => Resource.Layout.fragment_vehicle_details;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // The only left header item is a back image button wired to Navigator.GoBack.
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_back, Navigator.GoBack)
            });
            PlateNumberTextField.Title = AppResources.RegistrationNumber;
            // Marked as required; ValidateFields reads this field's IsConditionSuccess.
            PlateNumberTextField.IsRequire = true;
            MakeTextField.Title = "Make";
            ModelTextField.Title = "Model";
            EngineNumberTextField.Title = "Engine Number";
            NcdTextField.Title = "NCD (%)";
            // Asks for a numeric keyboard, but GetVehicleInfo still parses the text and sends null
            // when it is not a whole number.
            NcdTextField.InputType = Android.Text.InputTypes.ClassNumber;
            RegistrationDateField.Title = "Registration Date";
            ManufactureDateField.Title = "Manufacture Date";
            CheckDocButton.Text = "Check Documents";
        }

        /// <summary>
        /// Nothing is bound; the fields are filled by SetData and read back by GetVehicleInfo.
        /// </summary>
        protected override void SetBindings()
        {
        }

        protected override void RegisterEvents()
        {
            // UnregisterEvents removes this same handler, so each register and unregister pair
            // leaves the button with at most one handler from this class.
            base.RegisterEvents();
            ActionButton.Click += OnActionButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ActionButton.Click -= OnActionButtonClick;
        }

        /// <summary>
        /// Does nothing by default, so the button has no effect until a subclass overrides this.
        /// </summary>
        protected virtual void OnActionButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the plate number is checked, so every other field may be empty when the form is
        /// submitted.
        /// </summary>
        protected bool ValidateFields()
        {
            return PlateNumberTextField.IsConditionSuccess;
        }

        /// <summary>
        /// Dates left unpicked and an NCD that is not a number are sent as empty.
        /// </summary>
        protected Vehicle GetVehicleInfo()
        {
            // NCD "15" becomes 15, while "" or "1.5" become null. A date is null when its field's
            // text is empty, and otherwise it is the picker's SelectedDate.
            return new Vehicle
            {
                PlateNumber = PlateNumberTextField.Value,
                VehicleMake = MakeTextField.Value,
                VehicleModel = ModelTextField.Value,
                EngineNumber = EngineNumberTextField.Value,
                NCD = int.TryParse(NcdTextField.Value, out var ncd) ? ncd : (int?)null,
                RegistrationDate = string.IsNullOrEmpty(RegistrationDateField.Value) ? (DateTime?)null : RegistrationDateField.SelectedDate,
                ManufactureDate = string.IsNullOrEmpty(ManufactureDateField.Value) ? (DateTime?)null : ManufactureDateField.SelectedDate,
            };
        }

        protected void SetData(Vehicle model)
        {
            // A null NCD gives null text. A date the model lacks leaves its picker as it was, so
            // it is not cleared.
            PlateNumberTextField.Value = model.PlateNumber;
            MakeTextField.Value = model.VehicleMake;
            ModelTextField.Value = model.VehicleModel;
            EngineNumberTextField.Value = model.EngineNumber;
            NcdTextField.Value = model.NCD?.ToString();
            if (model.RegistrationDate.HasValue)
            {
                RegistrationDateField.SelectedDate = model.RegistrationDate.Value;
            }

            if (model.ManufactureDate.HasValue)
            {
                ManufactureDateField.SelectedDate = model.ManufactureDate.Value;
            }
        }

        /// <summary>
        /// On first access FindViewById runs and its result is cached; later reads return the
        /// cached view.
        /// </summary>
        public TextInputField PlateNumberTextField => _plateNumberTextField ?? (_plateNumberTextField = FindViewById<TextInputField>(Resource.Id.fragment_vehicle_details_plateNumberInput));
        public TextInputField MakeTextField => _makeTextField ?? (_makeTextField = FindViewById<TextInputField>(Resource.Id.fragment_vehicle_details_makeInput));
        public TextInputField ModelTextField => _modelTextField ?? (_modelTextField = FindViewById<TextInputField>(Resource.Id.fragment_vehicle_details_modelInput));
        public TextInputField EngineNumberTextField => _engineNumberTextField ?? (_engineNumberTextField = FindViewById<TextInputField>(Resource.Id.fragment_vehicle_details_engineNumberInput));
        public TextInputField NcdTextField => _ncdTextField ?? (_ncdTextField = FindViewById<TextInputField>(Resource.Id.fragment_vehicle_details_ncdInput));
        public DatePickerInputField RegistrationDateField => _registrationDateField ?? (_registrationDateField = FindViewById<DatePickerInputField>(Resource.Id.fragment_vehicle_details_registrationDateInput));
        public DatePickerInputField ManufactureDateField => _manufactureDateField ?? (_manufactureDateField = FindViewById<DatePickerInputField>(Resource.Id.fragment_vehicle_details_manufactureDateInput));
        public Button ActionButton => _actionButton ?? (_actionButton = FindViewById<Button>(Resource.Id.fragment_vehicle_details_actionButton));
        public Button CheckDocButton => _checkDocButton ?? (_checkDocButton = FindViewById<Button>(Resource.Id.fragment_vehicle_details_checkDocButton));
    }
}
