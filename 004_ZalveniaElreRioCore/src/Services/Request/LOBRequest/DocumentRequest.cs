/*
 * ServiceManager.AddDocument and EditDocument both fill this request through SetDocument. They
 * differ only in the route and in whether the reply's string is read. The request carries plain
 * fields, agent ids and two kinds of file parts.
 */
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request.LOBRequest
{
    /// <summary>
    /// A document with its pictures ("Attachment" image parts) and other files ("File" pdf
    /// parts), as a multipart form; DocumentId is empty for a new document.
    /// </summary>
    public class DocumentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "DocumentId")]
        public string DocumentId { get; set; }

        [RequestParam(PropertyName = "Type")]
        public DocumentType Type { get; set; }

        [RequestParam(PropertyName = "Number")]
        public string Number { get; set; }

        [RequestParam(PropertyName = "Title")]
        public string Title { get; set; }

        [RequestParam(PropertyName = "Subtitle")]
        public string Subtitle { get; set; }

        [RequestParam(PropertyName = "Notes")]
        public string Notes { get; set; }

        [RequestParam(PropertyName = "AgentIdentityUserIds")]
        public List<string> AgentIdentityUserIds { get; set; }

        [RequestParam(Type = RequestParamType.File, PropertyName = "Attachment", ContentType = "image/png")]
        public List<byte[]> Pictures { get; set; }

        [RequestParam(Type = RequestParamType.File, PropertyName = "File", ContentType = "application/pdf")]
        public List<byte[]> Files { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.FormData;

        /// <summary>
        /// Copies each field from document and takes the file bytes from attachments. document must
        /// not be null. attachments may be null, and then both Pictures and Files stay null.
        /// </summary>
        public void SetDocument(Document document, DocumentAttachment attachments)
        {
            DocumentId = document.DocumentId;
            Type = document.Type;
            Number = document.Number;
            Title = document.Title;
            Subtitle = document.Subtitle;
            Notes = document.Notes;
            // Assigns the same list instance, not a copy, so changes made to either list before
            // sending show in both.
            AgentIdentityUserIds = document.AgentIdentityUserIds;
            // Attachment already holds raw image bytes and is taken as is.
            Pictures = attachments?.Attachment;
            // Files holds objects whose Data is projected out, in the same order. The result is
            // null when attachments or its Files is null.
            Files = attachments?.Files?.Select(file => file.Data).ToList();
        }
    }
}
