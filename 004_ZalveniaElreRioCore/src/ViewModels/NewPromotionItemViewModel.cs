/*
 * Backs one news or promotion item in a list and opens the details screen with that item as the
 * navigation parameter. InitCommands also builds a command that loads the item's details by id.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Managers;
using Dorveza.Core.ViewModels;
using System;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NewPromotionItemViewModel : BaseViewModel
	{
		private RelayCommand _navigateToNewsDetailsCommand;
		private RelayCommandEx<NewPromotion> _getNewsDetailCommand;
		private HomeManager _homeManager;
		public NewPromotion NewPromotion { get; set; }

		public HomeManager HomeManager => _homeManager ?? (_homeManager = ServiceLocator.Current.GetInstance<HomeManager>());

		public RelayCommand NavigateToNewsDetailsCommand => _navigateToNewsDetailsCommand ?? (_navigateToNewsDetailsCommand = new RelayCommand(() =>
		{
			Navigator.NavigateTo((int)ScreenKey.NewsPromotionDetails, NewPromotion);
		}));

		protected override void InitCommands()
		{
			_getNewsDetailCommand = new RelayCommandEx<NewPromotion>(() =>
			{
				// Any exception from the manager becomes a null result. A missing NewPromotion
				// passes a null id.
				try
				{
					return HomeManager.GetNewsPromotionDetails(NewPromotion?.NewPromotionId);
				}
				catch (Exception)
				{
					return null;
				}
			});
		}
	}
}
