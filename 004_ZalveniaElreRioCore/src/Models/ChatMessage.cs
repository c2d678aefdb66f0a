using Dorveza.Core.Models;
using System;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A message between the customer and an agent; a file message carries FileId.
    /// </summary>
    public class ChatMessage : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string ChatMessageId { get; set; }

        public string AgentIdentityId { get; set; }

        public string CustomerIdentityId { get; set; }

        public string Content { get; set; }

        public bool IsFile { get; set; }

        public string FileId { get; set; }

        public string FileUrl { get; set; }

        /// <summary>
        /// The picture being sent; never sent as JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] ImageData { get; set; }

        public bool IsCreatedByAgent { get; set; }

        public ChatStatus ChatStatus { get; set; }

        public string AvatarUrl { get; set; }

        public string Url { get; set; }

        public DateTime CreatedDatetimeUTC { get; set; }

        public DateTime ModifiedDatetimeUTC { get; set; }
    }
}
