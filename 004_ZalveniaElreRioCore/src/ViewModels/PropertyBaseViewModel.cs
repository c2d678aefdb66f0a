/*
 * Holds the state shared by property forms: bindable address lines and building name, the Property
 * model, and choice lists for countries, owner status, financing, property type and yes/no
 * answers. The constructor creates empty dictionaries and fills them through the Load extension
 * calls. It then replaces the built-in property-type list with the list from PropertyManager when
 * that is non-null. A postal-code lookup runs asynchronously through ResourceManager and writes
 * the three address fields. SetData copies those fields from a Property model, or clears them when
 * the model is null.
 */
using System.Collections.Generic;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PropertyBaseViewModel : BaseViewModel, IPropertyObject, ICountryObject, IOwnerObject, IFinancingObject
    {
        /// <summary>
        /// Created in InitCommands, so GetAddressFromPostalCode only works after that has run.
        /// </summary>
        private RelayCommand<string, AddressInfo> getAddressFromPostalCodeCommand;

        #region Adress Line
        private string addressLine1;
        public string AddressLine1
        {
            get
            {
                return addressLine1;
            }
            set
            {
                Set(() => AddressLine1, ref addressLine1, value);
            }
        }
        private string addressLine2;
        public string AddressLine2
        {
            get
            {
                return addressLine2;
            }
            set
            {
                Set(() => AddressLine2, ref addressLine2, value);
            }
        }
        private string buildingName;
        public string BuildingName
        {
            get
            {
                return buildingName;
            }
            set
            {
                Set(() => BuildingName, ref buildingName, value);
            }
        }
        #endregion
        /// <summary>
        /// Get-only and set once in the constructor to the localized Yes and No, in that order.
        /// </summary>
        public List<string> BooleanStrings { get; }
        #region Property
        public Property Property { get; set; }
        #endregion
        private PropertyManager _propertyManager;
        /// <summary>
        /// PropertyManager and ResourceManager are each resolved through the service locator on
        /// first access and then cached.
        /// </summary>
        protected PropertyManager PropertyManager => _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance<PropertyManager>());
        private ResourceManager resourceManager;
        protected ResourceManager ResourceManager => resourceManager ?? (resourceManager = ServiceLocator.Current.GetInstance<ResourceManager>());
        public PropertyBaseViewModel()
        {
            // These dictionaries are get-only, so they can only be assigned here. They must exist
            // before LoadCountries, LoadStates and LoadFinancings run.
            Countries = new Dictionary<string, CountryInfo>();
            OwnerStates = new Dictionary<OwnerStatus, OwnerStatusInfo>();
            Financings = new Dictionary<Financing, FinancingInfo>();
            #region List
            // These localized defaults stay in use only when PropertyManager.GetPropertyType
            // returns null.
            PropertyType = new List<string>
            { Resources.AppResources.Condominium,
             Resources.AppResources.HDB,
             Resources.AppResources.Apartment,
             Resources.AppResources.SemiDetach,
             Resources.AppResources.House
            };
            BooleanStrings = new List<string> { AppResources.Yes, AppResources.No };
            #endregion
            this.LoadCountries();
            this.LoadStates();
            this.LoadFinancings();
            var listPropertyType = PropertyManager.GetPropertyType();
            // Any non-null list replaces the defaults, even an empty one.
            if (listPropertyType != null)
            {
                PropertyType = listPropertyType;
            }
        }

        public Dictionary<string, CountryInfo> Countries { get; }

        public Dictionary<OwnerStatus, OwnerStatusInfo> OwnerStates { get; }
        public Dictionary<Financing, FinancingInfo> Financings { get; }
        private List<string> propertyType;
        public List<string> PropertyType
        {
            get
            {
                return propertyType;
            }
            set { Set(() => PropertyType, ref propertyType, value); }
        }
        #region Command
        protected override void InitCommands()
        {
            base.InitCommands();
            getAddressFromPostalCodeCommand = new RelayCommand<string, AddressInfo>(
                (postalCode) =>
                {
                    return ResourceManager.GetAddress(postalCode);
                });
        }
        #endregion
        public void GetAddressFromPostalCode(string postalCode)
        {
            // Each field is assigned through its property setter, so bound views update when the
            // lookup completes.
            getAddressFromPostalCodeCommand.ExecuteAsync(postalCode, this, (address) =>
            {
                AddressLine1 = address.AddressLine1;
                AddressLine2 = address.AddressLine2;
                BuildingName = address.BuildingName;
            });
        }
        
        //Set data
        public void SetData(Property model)
        {
            // A null model clears the fields instead of copying them.
            if (model != null)
            {
                AddressLine1 = model.Address1;
                AddressLine2 = model.Address2;
                BuildingName = model.BuildingName;
            }
            else
            {
                ClearData();
            }
        }
        public void ClearData()
        {
            // These lines write the backing fields directly and bypass Set. As a result, no
            // property-change notification is raised for these resets.
            addressLine1 = string.Empty;
            addressLine2 = string.Empty;
            buildingName = string.Empty;
        }
    }
}
