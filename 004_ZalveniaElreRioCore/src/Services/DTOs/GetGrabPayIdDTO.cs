/*
 * Reads a response whose "Data" value is a single string.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class GetGrabPayIdDTO
    {
        [JsonProperty("Data")]
        public string Data { get; set; }
    }
}
