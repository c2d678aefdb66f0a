/*
 * Reads a response whose "Data" object deserializes into the charge info model.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class GrabPayChargeDTO
    {
        [JsonProperty("Data")]
        public GrabPayChargeInfo Data { get; set; }
    }
}
