/*
 * Loads one document's details for a details screen through three lazily built commands, which
 * read the server, the local store, or the server with a local fallback. The two display commands
 * call the inherited DocumentManager and route what they find through the virtual SetData, which
 * derived screens can override to fill more state. A document that comes from the server is
 * written to the local store before it is shown, so a later local read returns it.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public abstract class MyDocumentDetailsViewModel : DocumentBaseViewModel
    {
        private RelayCommand<string> _getDocumentCommand;
        private RelayCommand<string> _getLocalDocumentCommand;
        private RelayCommand<string, Document> _getDocumentServiceCommand;
        private Document _documentData;
        public string DocumentId { get; set; }

        /// <summary>
        /// Set stores the value and raises a change notification for bindings when it differs from
        /// the current one.
        /// </summary>
        public Document DocumentData
        {
            get { return _documentData; }
            set { Set(() => DocumentData, ref _documentData, value); }
        }

        /// <summary>
        /// Returns the server copy to the caller without caching it locally or touching
        /// DocumentData; the command is built once on first access and reused.
        /// </summary>
        public RelayCommand<string, Document> GetDocumentServiceCommand => _getDocumentServiceCommand ??
                                                                           (_getDocumentServiceCommand =
                                                                               new RelayCommand<string, Document>(
                                                                                   (obj) =>
                                                                                       DocumentManager
                                                                                           .GetDocumentDetailsFromServer(
                                                                                               obj)));

        /// <summary>
        /// Reads the server first: a non-null result refreshes the local copy and is shown, and a
        /// null result falls back to the local copy. If both are null, DocumentData keeps its
        /// previous value.
        /// </summary>
        public RelayCommand<string> GetDocumentCommand => _getDocumentCommand ?? (_getDocumentCommand =
                                                              new RelayCommand<string>(param =>
                                                              {
                                                                  var document =
                                                                   DocumentManager
                                                                       .GetDocumentDetailsFromServer(param);
                                                                  if (document != null)
                                                                  {
                                                                      // Written locally before SetData, so the local store
                                                                      // matches what is on screen and
                                                                      // GetDocumentCommandFromLocal can return it later,
                                                                      // for example when the server returns nothing.
                                                                      DocumentManager.UpdateLocalDocument(document);
                                                                      SetData(document);
                                                                  }
                                                                  else
                                                                  {
                                                                      document =
                                                                          DocumentManager
                                                                              .GetDocumentDetailsFromLocal(param);
                                                                      if (document != null)
                                                                      {
                                                                          SetData(document);
                                                                      }
                                                                  }
                                                              }));

        /// <summary>
        /// Reads only the local store and leaves DocumentData untouched when no local copy exists
        /// for the id.
        /// </summary>
        public RelayCommand<string> GetDocumentCommandFromLocal => _getLocalDocumentCommand ??
                                                                   (_getLocalDocumentCommand =
                                                                       new RelayCommand<string>(param =>
                                                                       {
                                                                           var entity =
                                                                               DocumentManager
                                                                                   .GetDocumentDetailsFromLocal(param);
                                                                           if (entity != null)
                                                                           {
                                                                               SetData(entity);
                                                                           }
                                                                       }));

        /// <summary>
        /// Both loading commands publish a document through this single point; an override that
        /// skips the base call leaves DocumentData unset.
        /// </summary>
        protected virtual void SetData(Document data)
        {
            DocumentData = data;
        }
    }
}
