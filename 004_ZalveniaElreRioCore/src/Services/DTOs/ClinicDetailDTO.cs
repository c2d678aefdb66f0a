/*
 * Reads a response whose "Data" object is one ClinicInfo.
 */
using Zalvenia.ElreRio.Core.Models;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class ClinicDetailDTO
    {
        [JsonProperty("Data")]
        public ClinicInfo Data { get; set; }
    }
}
