/*
 * Fetches product categories and then the user's policies from the server, one after the other.
 * Both lists are published together as a single Data snapshot, and a loading indicator is shown
 * for the whole load. Cleanup clears Data before the base cleanup.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyBenefitsViewModel : BaseViewModel
    {
        /// <summary>
        /// Groups both lists so views get a single change notification when Data is replaced.
        /// </summary>
        public class Model
        {
            public IEnumerable<ProductCategory> ProductCategories { get; set; }

            public IEnumerable<Policy> Policies { get; set; }
        }

        #region Fields
        private RelayCommandEx<List<ProductCategory>> _getProductCategoryCommand;
        private RelayCommandEx<List<Policy>> _getPoliciesCommand;
        private ProductManager _propertyManager;
        private PolicyManager _policyManager;
        private Model _data;
        #endregion Fields

        #region Properties
        public ProductManager ProductManager => _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance<ProductManager>());

        public PolicyManager PolicyManager => _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());

        public Model Data
        {
            get => _data;
            set => Set(() => Data, ref _data, value);
        }
        #endregion Properties

        #region Methods
        protected override void InitCommands()
        {
            base.InitCommands();

            _getProductCategoryCommand = new RelayCommandEx<List<ProductCategory>>(() => ProductManager.GetProductCategoriesFromServer());

            _getPoliciesCommand = new RelayCommandEx<List<Policy>>(() => PolicyManager.GetMyPoliciesFromServer());
        }

        public void LoadData()
        {
            // The DialogService calls are null-conditional, so loading still proceeds without one.
            DialogService?.ShowLoading();

            // Policies are requested only inside the categories callback, which makes the two
            // requests sequential.
            _getProductCategoryCommand.ExecuteAsync(productCategories =>
            {
                _getPoliciesCommand.ExecuteAsync(policies =>
                {
                    // Data is assigned only after both results arrive, and the loading indicator
                    // is hidden only after that.
                    Data = new Model() { ProductCategories = productCategories, Policies = policies };
                    DialogService?.HideLoading();
                });
            });
        }
        public override void Cleanup()
        {
            // Clearing Data first lets bound views release the lists before the base cleanup runs.
            Data = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
