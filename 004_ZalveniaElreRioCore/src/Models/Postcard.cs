/*
 * Models a postcard with a title, content, a URL field and a list of files. Each file carries an
 * id, a name, a PostcardFileType and URLs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Postcard
    {
        [JsonProperty("Title")]
        public string Title { get; set; }
        [JsonProperty("Content")]
        public string Content { get; set; }
        /// <summary>
        /// Has no JsonProperty, so Newtonsoft matches it by its own name, UrlContent.
        /// </summary>
        public string UrlContent { get; set; }
        [JsonProperty("PostCardFiles")]
        public List<PostCardFile> PostCardFiles { get; set; }
    }

    public class PostCardFile
    {
        [JsonProperty("FileId")]
        public string FileId { get; set; }
        /// <summary>
        /// Excluded from JSON, so it stays null until code sets it; Url below, by contrast, is read
        /// and written under its own name.
        /// </summary>
        [JsonIgnore]
        public string FileUrl { get; set; }
        [JsonProperty("PostcardFileName")]
        public string PostcardFileName { get; set; }
        [JsonProperty("PostcardFileType")]
        public PostcardFileType PostcardFileType { get; set; }
        public string Url { get; set; }
    }
}
