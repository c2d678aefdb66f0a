/*
 * Reads a response whose "Data" value is a single integer.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class SaveRatingDTO
    {
        [JsonProperty("Data")]
        public int Data { get; set; }
    }
}
