using System;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A comment on a quote request, quote, policy, claim or renewal (PostType + PostId), or on a
    /// concierge service (MyServicesId). A file comment carries AttachmentId.
    /// </summary>
    public class Comment
    {
        [JsonProperty("Id")]
        public string CommentId { get; set; }

        public PostType PostType { get; set; }

        public string PostId { get; set; }

        public string MyServicesId { get; set; }

        public string Content { get; set; }

        public string AttachmentId { get; set; }

        public string AttachmentUrl { get; set; }

        /// <summary>
        /// The attachment's extension, e.g. ".png".
        /// </summary>
        public string AttachmentType { get; set; }

        public bool IsFile { get; set; }

        /// <summary>
        /// The file to upload with a new comment; never sent as JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] ImageData { get; set; }

        public string CreatedBy { get; set; }

        public bool IsCreatedByAgent { get; set; }

        public string AvatarUrl { get; set; }

        public DateTime CreatedAtUTC { get; set; }

        public DateTime ModifiedAtUTC { get; set; }

        public string AttachmentName { get; set; }

        /// <summary>
        /// Who answered a concierge service comment; empty for the customer's own.
        /// </summary>
        public string RepliedBy { get; set; }

        /// <summary>
        /// Ticked in the comments' edit mode; kept on this device only.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected { get; set; }
    }
}
