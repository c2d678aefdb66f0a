/*
 * Reads a response whose "Data" value is a single boolean.
 */
using Newtonsoft.Json;
namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class CheckoutDTO
    {
        [JsonProperty("Data")]
        public bool Data { get; set; }
    }
}
