/*
 * Offers one lazily created command that opens a URL on the external header page. A null or empty
 * URL is ignored, and nothing happens.
 */
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class URLListViewModel : BaseViewModel
    {
        #region Command

        private RelayCommand<string> _navigateToWebScreen;
        public RelayCommand<string> NavigateToWebScreen => _navigateToWebScreen
            ?? (_navigateToWebScreen = new RelayCommand<string>((obj) =>
            {
                if (!string.IsNullOrEmpty(obj))
                {
                    Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, obj, false);
                }
            }));
        #endregion
    }
}
