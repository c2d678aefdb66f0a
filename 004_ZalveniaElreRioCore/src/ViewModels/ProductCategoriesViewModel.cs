/*
 * A view model that lists product categories and searches them. GetProductCategoriesCommand reads
 * the local copy synchronously. If nothing is stored locally, it loads from the server and shows
 * that result. Otherwise it shows the local data at once and replaces it when the server reply
 * arrives. SearchCommand forwards text to ProductManager.SearchProductCategory and puts the result
 * in SearchList. Both lists are updated in place under a shared lock.
 */
using System.Collections.Generic;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Resources;
using Xamarin.Essentials;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ProductCategoriesViewModel : BaseViewModel
    {
        #region Private Members
        /// <summary>
        /// Both collections exist from construction, and SetData and SetSearchList refill these
        /// same instances rather than replacing them.
        /// </summary>
        SmartCollection<ProductCategory> _data = new SmartCollection<ProductCategory>();
        SmartCollection<ProductCategory> _searchList = new SmartCollection<ProductCategory>();

        RelayCommandEx<List<ProductCategory>> _loadLocalPropertiesCommand;
        RelayCommandEx<List<ProductCategory>> _getProductsServiceCommand;
        RelayCommand<string, List<ProductCategory>> _searchProductsServiceCommand;
        RelayCommand<string> _searchCommand;
        RelayCommand _getProductCategoriesCommand;
        RelayCommand _goBackCommand;

        /// <summary>
        /// Holds the ProductManager that the PropertyManager property resolves lazily.
        /// </summary>
        ProductManager _propertyManager;

        #endregion Private Members

        #region Public Properties

        public SmartCollection<ProductCategory> Data
        {
            get => _data;
            set => Set(() => Data, ref _data, value);
        }

        public SmartCollection<ProductCategory> SearchList
        {
            get => _searchList;
            set => Set(() => SearchList, ref _searchList, value);
        }

        public ProductManager PropertyManager
        {
            get => _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance<ProductManager>());
        }

        public RelayCommandEx<List<ProductCategory>> LoadLocalPropertiesCommand
        {
            get => _loadLocalPropertiesCommand ??
                (_loadLocalPropertiesCommand = new RelayCommandEx<List<ProductCategory>>(() =>
                {
                    return PropertyManager.GetProductCategoriesFromLocal();
                }));
        }

        /// <summary>
        /// Private and used only by GetProductCategoriesCommand to fetch from the server.
        /// </summary>
        RelayCommandEx<List<ProductCategory>> GetProductsServiceCommand
        {
            get => _getProductsServiceCommand ??
                (_getProductsServiceCommand = new RelayCommandEx<List<ProductCategory>>(
                () => PropertyManager.GetProductCategoriesFromServer()
                ));
        }

        public RelayCommand<string> SearchCommand
        {
            get => _searchCommand ??
            (_searchCommand = new RelayCommand<string>(searchText =>
            {
                // _searchProductsServiceCommand is assigned in InitCommands, so searching relies
                // on that having run; the search text is passed through as the command argument.
                _searchProductsServiceCommand.ExecuteAsync(searchText, this, (searchList) =>
                {
                    SetSearchList(searchList);
                });
            }));
        }


        public RelayCommand GoBackCommand
        {
            get => _goBackCommand ?? (_goBackCommand = new RelayCommand(() =>
            {
                Navigator.GoBack();
            }));
        }

        public RelayCommand GetProductCategoriesCommand
        {
            get => _getProductCategoriesCommand ?? (_getProductCategoriesCommand = new RelayCommand(() =>
              {
                  var data = PropertyManager.GetProductCategoriesFromLocal();
                  // A null result and an empty list are treated the same way: both cause a server
                  // fetch with nothing shown first.
                  if (data == null || data.Count == 0)
                  {
                      GetProductsServiceCommand.ExecuteAsync(this, (products) =>
                      {
                          SetData(products);
                      });
                  }
                  else
                  {
                      // Local data is displayed immediately; the server call below then overwrites
                      // it with whatever it returns.
                      SetData(data);
                      // This overload is called without the view model argument that the other
                      // branch passes.
                      GetProductsServiceCommand.ExecuteAsync((products) =>
                      {
                          SetData(products);
                      });
                  }

              }));
        }
        #endregion Public Properties

        #region Methods

        protected override void InitCommands()
        {
            // The search text is forwarded to SearchProductCategory together with the fixed value
            // 10.
            _searchProductsServiceCommand = new RelayCommand<string, List<ProductCategory>>((searchText) => PropertyManager.SearchProductCategory(searchText, 10));
        }

        void SetData(List<ProductCategory> data)
        {
            // SetData and SetSearchList share _locker, so a reset from one command's callback
            // never runs at the same time as another.
            lock (_locker)
            {
                Data.Reset(data);
                // Raised explicitly because Reset keeps the same collection reference, so the Data
                // setter never fires.
                RaisePropertyChanged(() => Data);
            }
        }

        void SetSearchList(List<ProductCategory> data)
        {
            lock (_locker)
            {
                SearchList.Reset(data);
                RaisePropertyChanged(() => SearchList);
            }
        }
        #endregion Methods
    }


}
