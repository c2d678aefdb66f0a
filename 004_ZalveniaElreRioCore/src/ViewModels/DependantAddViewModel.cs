/*
 * Adds a new dependant. AddDependant runs the lazily created submit command asynchronously, and
 * that command passes the inherited Dependant to DependantManager.AddDependant. The returned
 * string goes to AddDependantCompleted, which confirms and navigates back.
 */
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class DependantAddViewModel : DependantBaseViewModel
    {
        private RelayCommandEx<string> _submitDependantCommand;
        public RelayCommandEx<string> SubmitDependantCommand => _submitDependantCommand
            ?? (_submitDependantCommand = new RelayCommandEx<string>(() => DependantManager.AddDependant(Dependant)));

        private void AddDependantCompleted(string result)
        {
            // A null or empty result counts as failure: no dialog is shown and the screen stays
            // open. Any other string confirms the add, and OK returns to the previous screen.
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.DependantAdded, AppResources.LabelAddDependant, AppResources.ButtonOK, () =>
                    {
                        Navigator.GoBack();
                    });
            }
        }

        public void AddDependant()
        {
            SubmitDependantCommand.ExecuteAsync(this, (obj) => { AddDependantCompleted(obj); });
        }
    }
}
