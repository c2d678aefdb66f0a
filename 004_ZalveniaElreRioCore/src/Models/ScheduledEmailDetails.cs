/*
 * Extends Postcard with a main image and a list of attached files. These use their own file type,
 * whose JSON keys are Id and Name instead of the postcard file keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class ScheduledEmailDetails : Postcard
    {
        [JsonProperty("Image")]
        public ScheduledEmailDetailsFile Image { get; set; }

        [JsonProperty("AttachedFiles")]
        public List<ScheduledEmailDetailsFile> AttachedFiles { get; set; }
    }

    public class ScheduledEmailDetailsFile
    {
        [JsonProperty("Id")]
        public string FileId { get; set; }
        /// <summary>
        /// Excluded from JSON, so it stays null until code assigns it.
        /// </summary>
        [JsonIgnore]
        public string FileUrl { get; set; }
        [JsonProperty("Name")]
        public string FileName { get; set; }
    }
}
