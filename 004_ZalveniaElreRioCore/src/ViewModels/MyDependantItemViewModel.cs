/*
 * A list-item view model whose single lazily created command opens the dependant edit screen,
 * passing the Dependant property as the parameter.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyDependantItemViewModel : BaseViewModel
    {
        RelayCommand _navigateToDependantEditCommand;
        public Dependant Dependant { get; set; }

        public RelayCommand NavigateToDependantEditCommand => _navigateToDependantEditCommand ?? (_navigateToDependantEditCommand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.QADependantEdit, Dependant)));

    }
}
