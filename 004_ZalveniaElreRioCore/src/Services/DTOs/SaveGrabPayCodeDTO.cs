/*
 * Reads a response whose Data holds an integer code and a description string, bound from the
 * lowercase keys code and description.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class SaveGrabPayCodeDTO
    {
        [JsonProperty("Data")]
        public GrabPayCodeData Data { get; set; }
    }

    public class GrabPayCodeData
    {
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
