using Dorveza.Core.Models;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A concierge or assistance service; Type is the provider's name and IconUrl is built from
    /// IconId on arrival.
    /// </summary>
    public class ConciergeAndAssistance : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string ConciergeAndAssistanceId { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public string PhoneNumber { get; set; }

        public string IconId { get; set; }

        public string IconUrl { get; set; }

        public ConciergeAndAssistanceStatus Status { get; set; }
    }
}
