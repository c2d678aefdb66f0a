using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// What is uploaded with a document: pictures (Attachment) and other files (Files).
    /// </summary>
    public class DocumentAttachment
    {
        public List<byte[]> Attachment { get; set; }

        public List<File> Files { get; set; }
    }
}
