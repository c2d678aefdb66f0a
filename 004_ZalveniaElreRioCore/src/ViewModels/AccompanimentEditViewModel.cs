/*
 * Edits an existing accompaniment: UpdateAccompaniment runs a cached command that hands the
 * inherited Accompaniment to AccompanimentManager.UpdateAccompaniment, and the string it returns
 * decides whether a confirmation dialog appears.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public partial class AccompanimentEditViewModel : AccompanimentBaseViewModel
    {
        RelayCommandEx<string> _updateAccompaniment;

        RelayCommandEx<string> UpdateAccompanimentCommand
        {
            get
            {
                // Created on first access and reused, so repeated saves share one command
                // instance.
                return _updateAccompaniment ?? (_updateAccompaniment = new RelayCommandEx<string>(() =>
                {
                    return AccompanimentManager.UpdateAccompaniment(Accompaniment);
                }));
            }
        }

        public void UpdateAccompaniment()
        {
            // The manager's returned string reaches UpdateAccompanimentCompleted through the
            // completion callback.
            UpdateAccompanimentCommand.ExecuteAsync(this, (obj) => UpdateAccompanimentCompleted(obj));
        }

        /// <summary>
        /// A null or empty result counts as failure and shows nothing; any other result confirms
        /// and returns to the previous screen.
        /// </summary>
        private void UpdateAccompanimentCompleted(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.AccompanimentUpdated, AppResources.AccompanimentTitle, AppResources.ButtonOK, () => Navigator.GoBack());
            }
        }
    }
}
