using System;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A file attached to a policy, quote or renewal; FileUrl is built from FileId on arrival.
    /// </summary>
    public class InsuranceDocument
    {
        public string FileId { get; set; }

        public string FileName { get; set; }

        public string FileUrl { get; set; }

        public DateTime CreatedAtUTC { get; set; }
    }
}
