/*
 * Reads a response whose Data carries bind and link flags and a string id; the id arrives under
 * the key partnerTxID but is exposed as CustomerId.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class GetGrabPayStatusDTO
    {
        [JsonProperty("Data")]
        public GetGrabPayStatusData Data { get; set; }
    }

    public class GetGrabPayStatusData
    {
        [JsonProperty("bindStatus")]
        public bool BindStatusSuccess { get; set; }

        [JsonProperty("linkStatus")]
        public bool LinkStatusSuccess { get; set; }

        [JsonProperty("partnerTxID")]
        public string CustomerId { get; set; }
    }
}
