using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Insurance product categories and the questions a quote request for one asks.
    /// </summary>
    public class ProductManager : BaseManager
    {
        public List<ProductCategory> GetProductCategoriesFromServer()
        {
            return ReplaceLocal(ServiceManager.GetProductsList());
        }

        public List<ProductCategory> GetProductCategoriesFromLocal()
        {
            return GetLocal<ProductCategory>();
        }

        /// <summary>
        /// At most size categories whose name matches productName.
        /// </summary>
        public List<ProductCategory> SearchProductCategory(string productName, int size)
        {
            return ServiceManager.SearchProductCategory(productName, size);
        }

        /// <summary>
        /// The categories sold through the insurance market (iBuy); not stored, as they are not
        /// the customer's own list.
        /// </summary>
        public IEnumerable<ProductCategory> GetInsuranceMarketProductCategories()
        {
            return ServiceManager.GetInsuranceMarketProductCategories();
        }

        /// <summary>
        /// The questions and answers (QA) a quote request for the product asks.
        /// </summary>
        public List<QA> GenerateQAs(string productId)
        {
            return ServiceManager.GenerateQAs(productId);
        }
    }
}
