/*
 * Wraps an Accompaniment model under the JSON key "Data".
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class AccompanimentDTO
    {
        [JsonProperty("Data")]
        public Accompaniment Data { get; set; }
    }
}
