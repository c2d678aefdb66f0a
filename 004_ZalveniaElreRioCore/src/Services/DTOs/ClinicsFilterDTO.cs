/*
 * Reads a response whose Data holds a Total count and a list of ClinicInfo clinics; the list's
 * JSON key differs from the Clinics property name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class ClinicsFilterDTO
    {
        [JsonProperty("Data")]
        public ClinicsFilterData Data { get; set; }
    }

    public class ClinicsFilterData
    {
        [JsonProperty("Total")]
        public int Total { get; set; }

        [JsonProperty("FullertonAddress")]
        public List<ClinicInfo> Clinics { get; set; }
    }
}
