/*
 * Drives a property form shared by add and edit screens. On view creation it titles the fields,
 * fills the spinners from the view model's collections and preselects the country stored under the
 * key "Singapore". Address and building fields follow the view model through bindings, and a
 * six-character postcode asks the view model for an address unless a loaded property already had
 * one. GetPropertyInfo turns field values and spinner positions into a Property, and SetData does
 * the reverse, so both rely on each spinner's order matching its view-model collection's
 * enumeration order. Subclasses supply the action button's behaviour and call these two methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The type parameter lets each subclass use its own view model, while this class uses only the
    /// members of PropertyBaseViewModel.
    /// </summary>
    public class PropertyDetailsBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel> 
        where TViewModel : PropertyBaseViewModel
    {
        /// <summary>
        /// True once SetData has loaded a property with a non-blank postcode; while true, typing a
        /// postcode no longer triggers an address lookup from the view model.
        /// </summary>
        private bool _hasData;
        private SpinnerInputField _propertyTypeSpinner;
        private TextInputField _sizeTextField;
        private TextInputField _numberOfRoomTextField;
        private SpinnerInputField _ownerStatusSpinner;
        private TextInputField _buildingNameTextField;
        private TextInputField _valueRangeTextField;
        private SpinnerInputField _financingSpinner;
        private TextInputField _addressLine1TextField;
        private TextInputField _addressLine2TextField;
        private TextInputField _postcodeTextField;
        private SpinnerInputField _countrySpinner;
        private SpinnerInputField _myCurrentAddressSpinner;
        private Button _actionButton;
        private Button _checkDocButton;

        protected override int LayoutResource => Resource.Layout.fragment_property_details;

        /// <summary>
        /// Titles and data sources are set before the country position, so the country spinner
        /// already has its items when a position is chosen.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitTitleControls();
            AddBackButton();
            SetDataSource();
            // The default country's numeric Country value is used directly as the spinner index,
            // so it lands on the right entry only when that value equals the entry's position in
            // Countries.
            var countryInfo = ViewModel.Countries["Singapore"];
            CountrySpinner.SetCurrentPosition((int)countryInfo.Country);
        }

        /// <summary>
        /// Each spinner shows one display string per collection entry, in enumeration order;
        /// GetPropertyInfo later maps a selected position back to an entry with ElementAt on the
        /// same collection.
        /// </summary>
        private void SetDataSource()
        {
            CountrySpinner.DataSource = ViewModel.Countries.Select(arg => arg.Value.CountryName).ToArray();
            OwnerStatusSpinner.DataSource = ViewModel.OwnerStates.Select(arg => arg.Value.LocalizedStatus).ToArray();
            // Position 0 of this list is read as "yes" for MyCurrentAddress in both
            // GetPropertyInfo and SetData.
            MyCurrentAddressSpinner.DataSource = ViewModel.BooleanStrings.ToArray();
            FinancingSpinner.DataSource = ViewModel.Financings.Select(arg => arg.Value.LocalizedFinancing).ToArray();
            
            // PropertyType may still be null here; when it arrives later, the binding in
            // SetBindings fills this spinner.
            if (ViewModel.PropertyType != null)
            {
                PropertyTypeSpinner.DataSource = ViewModel.PropertyType.ToArray();
            }
        }

        /// <summary>
        /// Each binding copies the view-model value into its field whenever the source changes and
        /// is attached to the base class's _bindings collection; GetPropertyInfo reads the fields,
        /// not these view-model properties.
        /// </summary>
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.AddressLine1, () => AddressLine1TextField.Value).WhenSourceChanges(() =>
            {
                AddressLine1TextField.Value = ViewModel.AddressLine1;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.AddressLine2, () => AddressLine2TextField.Value).WhenSourceChanges(() =>
            {
                AddressLine2TextField.Value = ViewModel.AddressLine2;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.BuildingName, () => BuildingNameTextField.Value).WhenSourceChanges(() =>
            {
                BuildingNameTextField.Value = ViewModel.BuildingName;
            }).AttachTo(_bindings);

            // A null PropertyType is ignored, so the spinner keeps its previous items.
            this.SetBinding(() => ViewModel.PropertyType, () => PropertyTypeSpinner.DataSource).WhenSourceChanges(() =>
            {
                if (ViewModel.PropertyType != null)
                {
                    PropertyTypeSpinner.DataSource = ViewModel.PropertyType.ToArray();
                }
            }).AttachTo(_bindings);
        }

        protected virtual void InitTitleControls()
        {
            PropertyTypeSpinner.Title = AppResources.PropertyType;
            SizeTextField.Title = AppResources.Size;
            NumberOfRoomTextField.Title = AppResources.UnitNumber;
            OwnerStatusSpinner.Title = AppResources.OwnerStatus;
            BuildingNameTextField.Title = AppResources.BuildingName;
            ValueRangeTextField.Title = AppResources.ValueRange;
            FinancingSpinner.Title = AppResources.Financing;
            AddressLine1TextField.Title = AppResources.Address;
            AddressLine2TextField.Title = AppResources.City;
            PostcodeTextField.Title = AppResources.PostCode;
            PostcodeTextField.WarningIconVisible = true;
            CountrySpinner.Title = AppResources.Country;
            MyCurrentAddressSpinner.Title = AppResources.MyCurrentAddress;

            AddressLine1TextField.IsRequire = true;
            AddressLine1TextField.WarningIconVisible = true;
            CheckDocButton.Text = "Check Documents";
        }

        /// <summary>
        /// Puts a single back arrow on the header's left side that calls Navigator.GoBack.
        /// </summary>
        protected void AddBackButton()
        {
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>()
            {
                ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_back, Navigator.GoBack)
            });
        }

        /// <summary>
        /// Every handler added here is removed in UnregisterEvents, so handlers do not pile up
        /// across repeated register and unregister cycles.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            ActionButton.Click += OnActionButtonClick;
            PostcodeTextField.TextChanged += OnPostcodeTextFieldTextChanged;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ActionButton.Click -= OnActionButtonClick;
            PostcodeTextField.TextChanged -= OnPostcodeTextFieldTextChanged;
        }

        /// <summary>
        /// A lookup fires on any change that leaves exactly six characters, for example typing the
        /// sixth digit or deleting the seventh; five or seven characters do nothing.
        /// </summary>
        private void OnPostcodeTextFieldTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (!_hasData && e.Text != null && e.Text.Count() == 6)
            {
                ViewModel.GetAddressFromPostalCode(e.Text.ToString());
            } 
        }

        /// <summary>
        /// Empty here; the create screen overrides it to submit and the edit screen overrides it to
        /// delete.
        /// </summary>
        protected virtual void OnActionButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a new Property from the form; it carries no PropertyId, so callers that update
        /// must copy one in.
        /// </summary>
        protected Property GetPropertyInfo()
        {
            // Unparseable or empty text leaves the parsed value at zero, for example a size of
            // "abc" becomes 0.
            double.TryParse(SizeTextField.Value, out var size);
            decimal.TryParse(ValueRangeTextField.Value, out var valueRanger);
            // ElementAt maps the selected position back to the entry shown there by SetDataSource;
            // country.Key is the dictionary key, the same key SetData later looks up.
            var country = ViewModel.Countries.ElementAt(CountrySpinner.CurrentPosition);
            var ownerStatus = ViewModel.OwnerStates.ElementAt(OwnerStatusSpinner.CurrentPosition);
            var financing = ViewModel.Financings.ElementAt(FinancingSpinner.CurrentPosition);

            // Falls back to an empty type when the list is missing or no longer than the selected
            // position, for example position 3 with only 2 types.
            var propertyType = ViewModel.PropertyType != null &&
                               ViewModel.PropertyType.Count > PropertyTypeSpinner.CurrentPosition
                ? ViewModel.PropertyType[PropertyTypeSpinner.CurrentPosition]
                : "";
            
            // MyCurrentAddress is true only when the first yes/no entry is selected; Financing
            // stores the Key of the selected financing value, which SetData later parses back into
            // the Financing enum.
            var property = new Property
            {
                Type = propertyType,
                Size = size,
                NumberOfRooms = NumberOfRoomTextField.Value,
                Status = ownerStatus.Key,
                BuildingName = BuildingNameTextField.Value,
                ValueRange = valueRanger,
                Financing = financing.Value.Key,
                Address1 = AddressLine1TextField.Value,
                Address2 = AddressLine2TextField.Value,
                PostCode = PostcodeTextField.Value,
                Country = country.Key,
                MyCurrentAddress = MyCurrentAddressSpinner.CurrentPosition == 0,
            };

            return property;
        }

        /// <summary>
        /// Pushes an existing property into the view model and onto every field; a type, owner
        /// status or financing not found among its spinner's items falls back to position 0.
        /// </summary>
        protected void SetData(Property model)
        {
            ViewModel.SetData(model);
            // Set before the postcode field is filled below, so that filling it with a
            // six-character code does not start a lookup.
            _hasData = !string.IsNullOrWhiteSpace(model.PostCode);

            // Matches by display text, so a stored type missing from the current list selects the
            // first entry.
            var propertyIdx = PropertyTypeSpinner.DataSource.ToList().IndexOf(model.Type);
            propertyIdx = propertyIdx < 0 ? 0 : propertyIdx;
            PropertyTypeSpinner.SetCurrentPosition(propertyIdx);
            SizeTextField.Value = model.Size.ToString();
            NumberOfRoomTextField.Value = model.NumberOfRooms;
            // Finds the stored status among the owner state keys, whose order matches the spinner.
            var ownerIdx = ViewModel.OwnerStates.Keys.ToList().FindIndex(key => Equals(key, model.Status));
            ownerIdx = ownerIdx < 0 ? 0 : ownerIdx;
            OwnerStatusSpinner.SetCurrentPosition(ownerIdx);
            ValueRangeTextField.Value = model.ValueRange.ToString();

            // If the stored string is not a Financing name, TryParse leaves the default enum
            // value, and that value's localized text is the one selected.
            Enum.TryParse<Financing>(model.Financing, out Financing financeTypeOut);
            string finance = ViewModel.Financings[financeTypeOut].LocalizedFinancing;
            int financingIdx = FinancingSpinner.DataSource.ToList().IndexOf(finance);
            FinancingSpinner.SetCurrentPosition(financingIdx < 0 ? 0 : financingIdx);

            PostcodeTextField.Value = model.PostCode;

            // Get country info from saved value on property item. If it doesn't map with country info, fall back to
            // default choice
            CountryInfo countryInfo = null;
            // A null country is looked up as an empty key; any exception from the indexer, such as
            // a missing key, selects the Singapore entry instead.
            try
            {
                countryInfo = ViewModel.Countries[model.Country ?? ""];
            }
            catch (Exception)
            {                
                countryInfo = ViewModel.Countries["Singapore"];
            }

            // Uses the same value-as-index rule as OnCreatedView.
            CountrySpinner.SetCurrentPosition((int)countryInfo.Country);

            // Inverse of the mapping in GetPropertyInfo: true selects position 0 and false selects
            // position 1.
            MyCurrentAddressSpinner.SetCurrentPosition(model.MyCurrentAddress ? 0 : 1);
        }

        protected bool ValidateFields()
        {
            return AddressLine1TextField.IsConditionSuccess;
        }

        /// <summary>
        /// Each view accessor finds its view by id on first use and caches it in the matching
        /// field; later reads return the cached view.
        /// </summary>
        public SpinnerInputField PropertyTypeSpinner => _propertyTypeSpinner ??
                                                        (_propertyTypeSpinner = FindViewById<SpinnerInputField>(
                                                            Resource.Id.fragment_property_details_propertyTypeSpinner));

        public TextInputField SizeTextField => _sizeTextField ??
                                               (_sizeTextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_sizeInput));

        public TextInputField NumberOfRoomTextField => _numberOfRoomTextField ??
                                                       (_numberOfRoomTextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_noOfRoomInput));

        public SpinnerInputField OwnerStatusSpinner => _ownerStatusSpinner ??
                                                       (_ownerStatusSpinner = FindViewById<SpinnerInputField>(
                                                           Resource.Id.fragment_property_details_ownerStatusSpinner));

        public TextInputField BuildingNameTextField => _buildingNameTextField ??
                                                       (_buildingNameTextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_buildingNameInput));

        public TextInputField ValueRangeTextField => _valueRangeTextField ??
                                                     (_valueRangeTextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_valueRangeInput));

        public SpinnerInputField FinancingSpinner => _financingSpinner ??
                                                     (_financingSpinner = FindViewById<SpinnerInputField>(Resource.Id.fragment_property_details_financingSpinner));

        public TextInputField AddressLine1TextField => _addressLine1TextField ??
                                                       (_addressLine1TextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_addressLine1Input));

        public TextInputField AddressLine2TextField => _addressLine2TextField ??
                                                       (_addressLine2TextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_addressLine2Input));

        public TextInputField PostcodeTextField => _postcodeTextField ??
                                                   (_postcodeTextField = FindViewById<TextInputField>(Resource.Id.fragment_property_details_postcodeInput));

        public SpinnerInputField CountrySpinner => _countrySpinner ??
                                                   (_countrySpinner = FindViewById<SpinnerInputField>(Resource.Id.fragment_property_details_countrySpinner));

        public SpinnerInputField MyCurrentAddressSpinner => _myCurrentAddressSpinner ??
                                                   (_myCurrentAddressSpinner = FindViewById<SpinnerInputField>(Resource.Id.fragment_property_details_myCurrentAddressSpinner));

        public Button ActionButton => _actionButton ??
                                      (_actionButton = FindViewById<Button>(Resource.Id.fragment_property_details_actionButton));

        public Button CheckDocButton => _checkDocButton ??
                                        (_checkDocButton = FindViewById<Button>(Resource.Id.fragment_property_details_checkDocButton));
    }
}
