using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A quote request as sent: its questions and answers as a JSON list of QA (ContentJson),
    /// the agents it went to and the note.
    /// </summary>
    public class QuoteRequest
    {
        [JsonProperty("Id")]
        public string QuoteRequestId { get; set; }

        public string ContentJson { get; set; }

        public List<string> SendedAgentIds { get; set; }

        public string Note { get; set; }

        public string ProductCategory { get; set; }

        public string ProductName { get; set; }
    }
}
