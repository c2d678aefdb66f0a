/*
 * Reads a response whose "Data" object deserializes into the balance model.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class GetGrabPayBalanceDTO
    {
        [JsonProperty("Data")]
        public GrabPayBalance Data { get; set; }
    }
}
