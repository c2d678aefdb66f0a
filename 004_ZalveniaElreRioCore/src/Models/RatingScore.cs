/*
 * Holds a score and its rating type, both plain ints read from JSON keys of the same names.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// RatingScore
    /// </summary>
    public class RatingScore
    {
        /// <summary>
        /// Score.
        /// </summary>
        [JsonProperty("Score")]
        public int Score { get; set; }

        /// <summary>
        /// Stored as an int rather than an enum, so any number is accepted.
        /// </summary>
        [JsonProperty("RatingType")]
        public int RatingType { get; set; }
    }
}
