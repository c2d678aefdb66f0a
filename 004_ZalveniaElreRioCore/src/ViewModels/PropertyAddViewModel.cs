/*
 * Adds a property. AddProperty runs SubmitPropertyCommand, which passes the inherited Property to
 * PropertyManager.AddProperty. The returned string decides whether a confirmation dialog appears
 * and the screen goes back.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PropertyAddViewModel : PropertyBaseViewModel
    {
        #region Commands

        private RelayCommandEx<string> _submitPropertyCommand;
        public RelayCommandEx<string> SubmitPropertyCommand => _submitPropertyCommand ?? (_submitPropertyCommand = new RelayCommandEx<string>(() =>
        {
            // Property is read when the command executes, not when it is created, so it must be
            // filled in before AddProperty is called.
            return PropertyManager.AddProperty(Property);
        }));

        #endregion

        #region Methods -> Commands

        private void AddPropertyCompleted(string result)
        {
            // A null or empty result counts as failure: no dialog is shown and the screen stays
            // open. Any other string shows the confirmation, and the screen goes back on OK.
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.PropertyAdded, AppResources.LabelAddProperty,
                AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                });
            }
        }

        public void AddProperty()
        {
            SubmitPropertyCommand.ExecuteAsync(this, obj =>
            {
                AddPropertyCompleted(obj);
            });
        }
        #endregion
    }
}
