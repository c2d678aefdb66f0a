/*
 * Carries one dependant's membership card as read from JSON: customer and member identifiers, QR
 * code text, the redeem value, name, NRIC and membership start date. Each JSON key matches its
 * property name, and there is no logic.
 */
using System;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class DependentCard
    {
        [JsonProperty("CustomerId")]
        public string CustomerId { get; set; }

        [JsonProperty("QRCode")]
        public string QRCode { get; set; }

        /// <summary>
        /// Not nullable, so a card whose JSON lacks this value keeps DateTime.MinValue.
        /// </summary>
        [JsonProperty("MemberSince")]
        public DateTime MemberSince { get; set; }

        [JsonProperty("MemberNumber")]
        public string MemberNumber { get; set; }

        [JsonProperty("Redeem")]
        public string Redeem { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [JsonProperty("LastName")]
        public string LastName { get; set; }

        [JsonProperty("NRIC")]
        public string NRIC { get; set; }
    }
}
