/*
 * Base view model for screens that list product categories. Each subclass supplies
 * GetProductCategories, InitCommands wraps it in an async command, and LoadProductCategories runs
 * that command and stores the result in ProductCategories. ProductCategories raises change
 * notification through Set, which keeps bound views up to date.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public abstract class BuyPolicyProductCategoriesViewModel : BaseViewModel
	{
		protected abstract IEnumerable<ProductCategory> GetProductCategories();

		RelayCommandEx<IEnumerable<ProductCategory>> _getProductCategoriesCommand;

		IEnumerable<ProductCategory> _productCategories;
		public IEnumerable<ProductCategory> ProductCategories { get => _productCategories; set => Set(ref _productCategories, value); }

		protected override void InitCommands()
		{
			base.InitCommands();
			_getProductCategoriesCommand = new RelayCommandEx<IEnumerable<ProductCategory>>(() =>
			{
				return GetProductCategories();
			});
		}

		public void LoadProductCategories()
		{
			// InitCommands must run before this, because otherwise the command field is still
			// null; the callback puts the fetched categories into ProductCategories.
			_getProductCategoriesCommand.ExecuteAsync(this, obj =>
			{
				ProductCategories = obj;
			});
		}

	}
}
