/*
 * Item view model whose single command navigates to the product categories screen.
 */
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class MyPorfolioItemViewModel : BaseViewModel
	{
		#region Commands

		private RelayCommand _navigateToProductCateCommand;
		public RelayCommand NavigateToProductCateCommand
		{
			get
			{
				return _navigateToProductCateCommand ?? (_navigateToProductCateCommand = new RelayCommand(
							() =>
							{
								Navigator.NavigateTo((int)ScreenKey.ProductCategories);
							}));
			}
		}

		#endregion
	}
}
