/*
 * Supplies the category list for the buy flow from ProductManager's insurance-market categories;
 * the manager comes from the service locator on first access and is then kept in the field.
 */
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class IBuyProductCategoriesViewModel : BuyPolicyProductCategoriesViewModel
    {
        ProductManager _productManager;
        public ProductManager ProductManager => _productManager ??= ServiceLocator.Current.GetInstance<ProductManager>();

        public IEnumerable<Agent> Agents { get; set; }

        protected override IEnumerable<ProductCategory> GetProductCategories()
        {
            return ProductManager.GetInsuranceMarketProductCategories();
        }
    }
}
