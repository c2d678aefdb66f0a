/*
 * Shows, refreshes and deletes the user's accompaniment record. GetAccompanimentCommand fills
 * CurrentAccompaniment from the local copy held by AccompanimentManager and then asks the server,
 * so earlier data can appear first and be overwritten when the server call finishes.
 * DeleteAccompaniment asks for confirmation, runs the delete through a command and clears both the
 * bound property and the local copy only on success. The two navigation commands open the add
 * screen, or the edit screen carrying CurrentAccompaniment.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AccompanimentDetailsViewModel : BaseViewModel
    {
        #region Managers

        private AccompanimentManager _accompanimentManager;
        public AccompanimentManager AccompanimentManager
        {
            // Looked up once through the service locator and cached for the life of the view
            // model.
            get { return _accompanimentManager ?? (_accompanimentManager = ServiceLocator.Current.GetInstance<AccompanimentManager>()); }
        }

        #endregion

        #region Properties

        private Accompaniment _currentAccompaniment;
        /// <summary>
        /// Sets and gets the CurrentAccompaniment property
        /// </summary>
        public Accompaniment CurrentAccompaniment
        {
            get
            {
                return _currentAccompaniment;
            }
            set
            {
                // Set raises property-changed only when the value differs, so the bound view
                // updates on each SetData or ClearData that changes it.
                Set(() => CurrentAccompaniment, ref _currentAccompaniment, value);
            }
        }

        RelayCommand _navigateToAddTrustedIndividualCommand;
        public RelayCommand NavigateToAddTrustedIndividualCommand
        {
            get
            {
                return _navigateToAddTrustedIndividualCommand ?? (_navigateToAddTrustedIndividualCommand = new RelayCommand(() =>
                {
                    Navigator.NavigateTo((int)ScreenKey.AccompanimentDetailsAdd);
                }));
            }
        }

        RelayCommand _navigateToEditTrustedIndividualCommand;
        public RelayCommand NavigateToEditTrustedIndividualCommand
        {
            get
            {
                return _navigateToEditTrustedIndividualCommand ?? (_navigateToEditTrustedIndividualCommand = new RelayCommand(() =>
                {
                    // Passes the currently shown record as the navigation parameter; if nothing
                    // has loaded yet, that parameter is null.
                    Navigator.NavigateTo((int)ScreenKey.AccompanimentDetailsEdit, CurrentAccompaniment);
                }));
            }
        }

        RelayCommandEx<Accompaniment> _getAccompanimentServiceCommand;
        RelayCommandEx<Accompaniment> GetAccompanimentServiceCommand
        {
            get
            {
                return _getAccompanimentServiceCommand ?? (_getAccompanimentServiceCommand = new RelayCommandEx<Accompaniment>(() =>
                {
                    // Private: only GetAccompanimentCommand uses this server fetch.
                    return AccompanimentManager.GetAccompanimentFromServer();
                }));
            }
        }

        RelayCommand _getAccompanimentCommand;
        public RelayCommand GetAccompanimentCommand
        {
            get
            {
                return _getAccompanimentCommand ?? (_getAccompanimentCommand = new RelayCommand(() =>
                {
                    var localAccompaniment = AccompanimentManager.GetAccompanimentFromLocal();
                    // With a local copy the screen is filled at once and the server result
                    // replaces it when it arrives; only the branch without a local copy passes
                    // this view model to ExecuteAsync.
                    if (localAccompaniment != null)
                    {
                        SetData(localAccompaniment);
                        GetAccompanimentServiceCommand.ExecuteAsync(accompaniment =>
                        {
                            SetData(accompaniment);
                        }, null, false);
                    }
                    else
                    {
                        GetAccompanimentServiceCommand.ExecuteAsync(this, accompaniment =>
                        {
                            SetData(accompaniment);
                        }, null, false);
                    }
                }));
            }
        }

        void SetData(Accompaniment accompaniment)
        {
            CurrentAccompaniment = accompaniment;
        }

        RelayCommandEx<bool> _deleteAccompanimentCommand;

        RelayCommandEx<bool> DeleteAccompanimentCommand
        {
            get
            {
                // Any exception from DeleteAccompaniment is caught and turned into false, so the
                // caller sees only success or failure.
                return _deleteAccompanimentCommand ?? (_deleteAccompanimentCommand = new RelayCommandEx<bool>(() =>
                {
                    try
                    {
                        AccompanimentManager.DeleteAccompaniment();
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }));
            }
        }

        public void DeleteAccompaniment()
        {
            // The OK and Cancel buttons of this dialog feed the confirmed flag checked below.
            DialogService.ShowMessage(
               AppResources.DeleteAccompanimentContent,
               AppResources.LabelDeleteAccompaniment,
               AppResources.ButtonOK,
               AppResources.ButtonCancel,
               (confirmed) =>
               {
                   // Cancelling the dialog does nothing; the delete runs only after confirmation.
                   if (confirmed)
                   {
                       DeleteAccompanimentCommand.ExecuteAsync(this, result =>
                       {
                           if (result)
                           {
                               // The bound record and the local copy are cleared only after the
                               // manager delete returned true; on false both stay as they were and
                               // the failure dialog appears.
                               CurrentAccompaniment = null;
                               AccompanimentManager.DeleteAccompanimentLocal();
                               DialogService.ShowMessage(AppResources.AccompanimentDeletedContent, AppResources.LabelDeleteAccompaniment, AppResources.ButtonOK,
                                     null);
                           }
                           else
                           {
                               DialogService.ShowMessage(AppResources.AccompanimentDeleteFailedContent, AppResources.AccompanimentDeleteFailedTitle, AppResources.ButtonOK,
                                    null);
                           }
                       });
                   }
               });
        }

        public void ClearData()
        {
            // Clears the shown record without touching the manager's local or server data.
            CurrentAccompaniment = null;
        }
        #endregion
    }
}
