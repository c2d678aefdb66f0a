/*
 * Reads a response whose "Data" array is a list of strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class ListStringDTO
    {
        [JsonProperty("Data")]
        public List<string> Data { get; set; }
    }
}
