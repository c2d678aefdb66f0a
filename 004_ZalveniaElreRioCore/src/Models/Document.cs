using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using SQLite;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A document the customer keeps (membership card, other insurance, bank card, ...), cached
    /// locally; the server "Id" binds to DocumentId. Files lists its attachments, pictures first
    /// reached through AttachmentUrls and other files through FileAttachmentUrls.
    /// </summary>
    public class Document : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string DocumentId { get; set; }

        public DocumentType Type { get; set; }

        public string Number { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Notes { get; set; }

        [Ignore]
        public List<string> AgentIdentityUserIds { get; set; }

        [Ignore]
        public List<File> Files { get; set; }

        [Ignore, JsonIgnore]
        public List<File> AllFiles => Files;

        [Ignore, JsonIgnore]
        public List<string> AttachmentUrls => Files?.Where(file => file.ContentType == "image/png").Select(file => file.Url).ToList();

        [Ignore, JsonIgnore]
        public List<File> FileAttachmentUrls => Files?.Where(file => file.ContentType != "image/png").ToList();
    }
}
