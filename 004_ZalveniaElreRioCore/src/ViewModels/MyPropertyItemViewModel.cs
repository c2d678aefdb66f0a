/*
 * A list-item view model for one Property. Its only command, created on first access, opens the
 * property edit screen with that Property.
 */
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyPropertyItemViewModel : BaseViewModel
    {
        #region PrivateFields

        RelayCommand _navigateToPropertyEditCommand;

        #endregion PrivateFields

        #region PublicFields

        public Property Property { get; set; }

        #endregion PublicFields

        #region Commands

        public RelayCommand NavigateToPropertyEditCommand
        {
            get => _navigateToPropertyEditCommand ?? (_navigateToPropertyEditCommand =
                new RelayCommand(() =>
                {
                    // The Property is read when the command runs, so it must be assigned before
                    // the item is tapped.
                    Navigator.NavigateTo((int)ScreenKey.QAPropertyEdit, Property);
                }));
        }

        #endregion Commands
    }
}
