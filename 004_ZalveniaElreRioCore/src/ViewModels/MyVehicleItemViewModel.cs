/*
 * A list-item view model for one Vehicle. Its only command, created on first access, opens the
 * vehicle edit screen with that Vehicle.
 */
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyVehicleItemViewModel : BaseViewModel
    {
        #region PrivateFields

        RelayCommand _navigateToVehicleDetailsCommand;

        #endregion PrivateFields

        #region PublicFields

        public Vehicle Vehicle { get; set; }

        #endregion PublicFields

        #region Commands

        public RelayCommand NavigateToVehicleEditCommand
        {
            get => _navigateToVehicleDetailsCommand ?? (_navigateToVehicleDetailsCommand =
                new RelayCommand(() =>
                {
                    // The command is exposed as NavigateToVehicleEditCommand and targets
                    // QAVehicleEdit, passing the Vehicle read when the command runs.
                    Navigator.NavigateTo((int)ScreenKey.QAVehicleEdit, Vehicle);
                }));
        }

        #endregion Commands
    }
}
