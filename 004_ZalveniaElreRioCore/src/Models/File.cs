/*
 * Represents a stored file read from JSON under the FileId, FileType and FileName keys. Its MIME
 * type is worked out from the extension on first access and then kept. FullPath, Data and
 * ContentType stay out of JSON and hold only what code assigns.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// File object.
    /// </summary>
    public class File
    {
        /// <summary>
        /// Cache behind ContentType; null or empty means it has not been worked out yet.
        /// </summary>
        private string contentType;

        /// <summary>
        /// Id
        /// </summary>
        /// <value>The identifier.</value>
        [JsonProperty("FileId")]
        public string Id { get; set; }

        /// <summary>
        /// The comparison below is exact and case-sensitive, so the extension must carry its dot
        /// and be lower case (".docx") to map to a specific type.
        /// </summary>
        [JsonProperty("FileType")]
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("FileName")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; set; }

        [JsonIgnore]
        public string FullPath { get; set; }

        [JsonIgnore]
        public byte[] Data { get; set; }

        [JsonIgnore]
        public string ContentType
        {
            get
            {
                // Only runs while nothing is cached, so changing Extension after the first read
                // has no effect unless ContentType is first set to null or empty.
                if (string.IsNullOrEmpty(this.contentType))
                {
                    switch (this.Extension)
                    {
                        case ".pdf":
                            this.contentType = "application/pdf";
                            break;
                        case ".doc":
                            this.contentType = "application/msword";
                            break;
                        case ".docx":
                            this.contentType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                            break;
                        // Any extension not listed above, and a null Extension, falls back to
                        // image/png.
                        default:
                            this.contentType = "image/png";
                            break;
                    }
                }

                return this.contentType;
            }
            // A non-empty value set here is returned as is and overrides the mapping.
            set { contentType = value; }
        }
    }
}
