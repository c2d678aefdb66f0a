/*
 * Creates a new document: sends it with its attachments to the server, stores the returned id on
 * it, resets Id to 0 and saves it locally.
 */
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class DocumentCreateViewModel : DocumentBaseViewModel
    {
       
        public override void SubmitDocument(Document document)
        {
            var documentAttachment = new DocumentAttachment()
            {
                Attachment = Attachments,
                Files = Files
            };

            // The id must be assigned before SaveDocumentToLocal so that the local copy carries
            // the server's id.
            var doucmentId = DocumentManager.AddDocument(document, documentAttachment);
            document.DocumentId = doucmentId;
            document.Id = 0;
            DocumentManager.SaveDocumentToLocal(document);


         }

	}
}
