/*
 * Adds a new accompaniment: AddAccompaniment runs a cached command that hands the inherited
 * Accompaniment to AccompanimentManager.AddAccompaniment, and the string it returns decides
 * whether a confirmation dialog appears and leads back to the previous screen.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AccompanimentAddViewModel : AccompanimentBaseViewModel
    {
        RelayCommandEx<string> _submitAccompanimentCommand;
        public RelayCommandEx<string> SubmitAccompanimentCommand
        {
            get
            {
                return _submitAccompanimentCommand ?? (_submitAccompanimentCommand = new RelayCommandEx<string>(() =>
                {
                    return AccompanimentManager.AddAccompaniment(Accompaniment);
                }));
            }
        }

        void AddAccompanimentCompleted(string result)
        {
            // A null or empty result shows nothing and keeps the user on this screen; otherwise
            // GoBack runs only from the dialog's callback.
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.AccompanimentAdded, AppResources.LabelAddAccompaniment, AppResources.ButtonOK,
                     () => Navigator.GoBack());
            }
        }

        public void AddAccompaniment()
        {
            SubmitAccompanimentCommand.ExecuteAsync(this, (obj) => AddAccompanimentCompleted(obj));
        }
    }
}
