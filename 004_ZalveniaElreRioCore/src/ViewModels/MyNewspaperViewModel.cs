/*
 * Exposes one command that opens a given web address on the external-header page screen and
 * ignores a null or empty address.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyNewspaperViewModel : BaseViewModel
    {
        private RelayCommand<string> _navigateToWebScreen;
        public RelayCommand<string> NavigateToWebScreen
        {
            get
            {
                // The command is created on first access and cached, so every binding shares one
                // instance.
                return _navigateToWebScreen ?? (_navigateToWebScreen = new RelayCommand<string>((obj) =>
                {
                    if (!string.IsNullOrEmpty(obj))
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, obj);
                }));
            }
        }
    }
}
