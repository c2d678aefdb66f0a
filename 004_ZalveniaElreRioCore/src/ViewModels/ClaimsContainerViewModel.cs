/*
 * Navigates to the policy list screen: InitCommands builds a command that asks the navigator for
 * that screen, and NavigateToPolicyList runs it.
 */
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ClaimsContainerViewModel : BaseViewModel
    {
        #region Private Properties

        private RelayCommand navigateToPolicyList;

        #endregion

        #region Public Methods

        protected override void InitCommands()
        {
            base.InitCommands();
            navigateToPolicyList = new RelayCommand(() => { Navigator.NavigateTo((int)ScreenKey.PolicyList); });
        }

        public void NavigateToPolicyList()
        {
            // Needs InitCommands to have run first, or the field is still null.
            navigateToPolicyList.Execute(null);
        }

        #endregion
    }
}
