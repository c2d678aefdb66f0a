/*
 * Document details screen that can open a document by URL: ViewDocumentCommand navigates to the
 * external header page with the URL as its parameter, and SubmitDocument does nothing here.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyDocumentDetailsViewViewModel : MyDocumentDetailsViewModel
    {
        private RelayCommand<string> _viewDocumentCommand;

        public RelayCommand<string> ViewDocumentCommand =>
            _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<string>(
                (url) =>
                {
                    Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url, false);
                }));

        /// <summary>
        /// Empty override, so submitting from this screen has no effect.
        /// </summary>
        public override void SubmitDocument(Document document)
        {
        }
    }
}
