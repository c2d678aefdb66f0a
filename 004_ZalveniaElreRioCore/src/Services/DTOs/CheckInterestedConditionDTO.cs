/*
 * Reads a response whose Data holds a boolean under the key "Condition", exposed as CanInterest;
 * Data itself binds by name.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class CheckInterestedConditionDTO
    {
        public DataDTO Data { get; set; }

        public class DataDTO
        {
            [JsonProperty("Condition")]
            public bool CanInterest { get; set; }
        }
    }
}
