/*
 * Saves a GrabPay code through the GrabPayManager and then opens the binding result screen,
 * passing the save result as that screen's navigation parameter.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class BindingGrabPayViewModel : BaseViewModel
    {
        private RelayCommand<string> _saveGrabPayCodeCommand;

        public RelayCommand<string> SaveGrabPayCodeCommand => _saveGrabPayCodeCommand ?? (_saveGrabPayCodeCommand = new RelayCommand<string>((code) =>
        {
            var result = GrabPayManager.SaveGrabPayCode(code);
            // move to binding result screen
            Navigator.NavigateTo((int)ScreenKey.BindingResult, result);

        }));

        private GrabPayManager _grabPayManager;
        /// <summary>
        /// Resolved from the service locator on first access and kept in the field, so later
        /// accesses reuse that instance.
        /// </summary>
        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());
    }
}
