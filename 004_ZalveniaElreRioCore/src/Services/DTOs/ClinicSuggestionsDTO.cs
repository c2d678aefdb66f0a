/*
 * Reads a response whose Data holds a Total count and a list of suggestion entries with Ord, Name
 * and Specialty; the list's JSON key differs from ClinicNames, so the attribute string must match
 * the payload.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class ClinicSuggestionsDTO
    {
        [JsonProperty("Data")]
        public ClinicSuggestionData Data { get; set; }
    }

    public class ClinicSuggestionData
    {
        [JsonProperty("Total")]
        public int Total { get; set; }

        [JsonProperty("FullertonNames")]
        public List<ClinicSuggestionDetailData> ClinicNames { get; set; }
    }

    public class ClinicSuggestionDetailData
    {
        public int Ord { get; set; }

        public string Name { get; set; }

        public string Specialty { get; set; }
    }
}
