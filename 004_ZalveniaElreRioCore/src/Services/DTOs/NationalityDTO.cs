/*
 * Reads a response whose "Data" array becomes a list of NationalityData entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class NationalityDTO
    {
        [JsonProperty("Data")]
        public List<NationalityData> Data { get; set; }
    }
}
