/*
 * Maps a charge response with lower- and mixed-case JSON keys onto these properties;
 * referraltransaction lands in TransactionReference. Code is nullable, so a missing code stays
 * null.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class GrabPayChargeInfo
    {
        [JsonProperty("code")]
        public int? Code { get; set; }

        [JsonProperty("txID")]
        public string TxID { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("referraltransaction")]
        public string TransactionReference { get; set; }
    }
}
