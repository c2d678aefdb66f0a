/*
 * Shows a list of quote requests with back navigation and deletion of a single request by id.
 * Deletion runs through a command built in InitCommands and confirms success with a message
 * dialog.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class QuoteRequestListViewModel : BaseViewModel
    {
        #region fileds

        private RelayCommand<string> _deleteQuoteRequestCommand;
        private QuoteManager _quoteManager;
        private RelayCommand _goBackCommand;
        #endregion

        #region Properities

        public List<Quote> Quotes { get; set; }

        private QuoteManager QuoteManager
        {
            get { return _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>()); }
        }

        public RelayCommand GoBackCommand
        {
            get
            {
                return
                    _goBackCommand ??
                    (_goBackCommand = new RelayCommand(() => { Navigator.GoBack(); }));
            }
        }

        #endregion

        #region methods

        protected override void InitCommands()
        {
            // The base setup runs first, then the delete command is built, so DeleteQuoteRequest
            // depends on this method having run.
            base.InitCommands();
            _deleteQuoteRequestCommand = new RelayCommand<string>((quoteRequestId) =>
            {
                QuoteManager.DeleteQuoteRequest(quoteRequestId);
            });
        }

        public void DeleteQuoteRequest(string quoteRequestId)
        {
            // No confirmation is asked here. The success message appears only after the manager
            // call completes, and Quotes is not updated locally.
            _deleteQuoteRequestCommand.ExecuteAsync(quoteRequestId, this, () =>
            {
                DialogService.ShowMessage(AppResources.QuoteRequestDeleted, AppResources.LabelDeleteQuoteRequest, AppResources.ButtonOK, () => { });
            });
        }
        #endregion  
    }
}
