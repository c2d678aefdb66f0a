/*
 * Reads a response whose "Data" array deserializes into a list of ClinicLocation models.
 */
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class ClinicLocationDTO
    {
        [JsonProperty("Data")]
        public List<ClinicLocation> Data { get; set; }
    }
}
