using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A post the user publishes or edits; NewsPostId is empty for a new one.
    /// </summary>
    public class NewsPost
    {
        [JsonProperty("Id")]
        public string NewsPostId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
