/*
 * Reads a response whose Data object carries a string code and a URL, bound from the lowercase
 * keys code and url.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class BindingGrabPayDTO
    {
        [JsonProperty("Data")]
        public BindingGrabPayData Data { get; set; }
    }

    public class BindingGrabPayData
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("url")]
        public string URL { get; set; }
    }
}
