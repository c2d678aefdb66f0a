using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// ClinicComment.
    /// </summary>
    public class ClinicComment
    {
        /// <summary>
        /// Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("CustomerFullName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        [JsonProperty("Content")]
        public string Content { get; set; }

        /// <summary>
        /// JSON "CustomerAvatarId" and "CustomerAvatarUrl" map to AvatarId and Url.
        /// </summary>
        [JsonProperty("CustomerAvatarId")]
        public string AvatarId { get; set; }

        /// <summary>
        /// Url is the URL from the payload; AvatarUrl below is excluded from JSON and set on the
        /// client.
        /// </summary>
        [JsonProperty("CustomerAvatarUrl")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the avatar URL.
        /// </summary>
        /// <value>The avatar URL.</value>
        [JsonIgnore]
        public string AvatarUrl { get; set; }
    }
}
