/*
 * Exposes two lazily created commands. One opens the general guideline screen and the other opens
 * the quotes screen, each by casting a ScreenKey value to the int that Navigator.NavigateTo takes.
 */
using Zalvenia.ElreRio.Core;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class GuideLineViewModel : BaseViewModel
	{
		#region command
		private RelayCommand _navigateToGeneralGuide;
		public RelayCommand NavigateToGeneralGuide => _navigateToGeneralGuide
			?? (_navigateToGeneralGuide = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.GeneralGuideLine,false)));
		private RelayCommand _navigateToUseMyQuotes;
		public RelayCommand NavigateToUseMyQuotes => _navigateToUseMyQuotes
			?? (_navigateToUseMyQuotes = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.MyQuotes, false)));
		#endregion
	}
}
