/*
 * A list-item view model for one product category. NavigateToProductCommand opens the quote
 * request creation screen with that category. The class also resolves the vehicle, property, agent
 * and product managers lazily through the service locator. InitCommands builds two agent-loading
 * commands: one reads the local agents and one syncs them. GetAgentList combines both on a
 * background task.
 */
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.Helpers;
using System.Threading.Tasks;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Managers;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ProductCategoriesItemViewModel : BaseViewModel
    {
        #region Private Fields
        AgentManager _agentManager;
        ProductManager _productManager;
        RelayCommand _navigateToProductCommand;
        RelayCommandEx<List<Agent>> _loadLocalAgentsCommand;
        RelayCommandEx<List<Agent>> _syncAgentsCommand;


        PropertyManager _propertyManager;
        VehicleManager _vehicleManager;
        #endregion Private Fields

        #region Public Properties
        public VehicleManager VehicleManager
        {
            get => _vehicleManager ?? (_vehicleManager = ServiceLocator.Current.GetInstance<VehicleManager>());
        }

        public PropertyManager PropertyManager
        {
            get => _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance<PropertyManager>());
        }


        public AgentManager AgentManager
        {
            get => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());
        }

        public ProductManager ProductManager
        {
            get => _productManager ?? (_productManager = ServiceLocator.Current.GetInstance<ProductManager>());
        }

        /// <summary>
        /// Passed as-is as the navigation parameter by NavigateToProductCommand.
        /// </summary>
        public ProductCategory ProductCategory { get; set; }

        #endregion Public Properties

        #region Methods

        protected override void InitCommands()
        {
            // The base initialisation runs before this class adds its own commands.
            base.InitCommands();
            _loadLocalAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.GetLocalAgents();
            });
            _syncAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.SyncAgentsData();
            });
        }

        Task<List<Agent>> GetAgentList()
        {
            // Task.Run moves the local read, and any sync, off the calling thread.
            return Task.Run(delegate
            {
                var data = AgentManager.GetLocalAgents();

                // Only an empty, non-null list triggers a sync: if data is null, `data?.Count` is
                // null, the comparison with 0 is false, and null is returned.
                if (data?.Count == 0)
                {
                    data = AgentManager.SyncAgentsData();
                }

                return data;
            });
        }


        #endregion Methods

        #region Commands
        public RelayCommand NavigateToProductCommand
        {
            get => _navigateToProductCommand
                ?? (_navigateToProductCommand = new RelayCommand(() =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.QuoteRequestCreate, ProductCategory);
                    }
                    ));
        }

        #endregion Commands
    }

}
