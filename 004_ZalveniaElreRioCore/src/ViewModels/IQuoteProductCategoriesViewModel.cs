/*
 * Supplies the category list for the quote flow by fetching it from the server through
 * ProductManager, which comes from the service locator once and is then kept in the field.
 */
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class IQuoteProductCategoriesViewModel : BuyPolicyProductCategoriesViewModel
	{
		ProductManager _productManager;

		public ProductManager ProductManager => _productManager ??= ServiceLocator.Current.GetInstance<ProductManager>();

		protected override IEnumerable<ProductCategory> GetProductCategories()
		{
			return ProductManager.GetProductCategoriesFromServer();
		}

	}
}
