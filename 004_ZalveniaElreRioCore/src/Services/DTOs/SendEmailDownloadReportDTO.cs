/*
 * Reads a response whose "Data" value is a single string.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class SendEmailDownloadReportDTO
    {
        [JsonProperty("Data")]
        public string Data { get; set; }
    }
}
