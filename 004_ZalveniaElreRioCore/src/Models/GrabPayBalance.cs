/*
 * Reads a balance response with a nullable code and balance, and turns the code into a status
 * text.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class GrabPayBalance
    {
        [JsonProperty("code")]
        public int? Code { get; set; }

        [JsonProperty("balance")]
        public int? Balance { get; set; }

        [JsonIgnore]
        public string Status
        {
            // Code 0 gives "Success" and 1 gives "Failed"; anything else, including null or 2,
            // gives "User not found".
            get
            {
                if (Code == 0) return "Success";
                if (Code == 1) return "Failed";
                return "User not found";
            }
        }
    }
}
