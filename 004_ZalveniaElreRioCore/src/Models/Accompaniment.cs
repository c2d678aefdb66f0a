using System;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Resources;
using SQLite;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Stored in SQLite through BaseAutoIncrease; the server id travels as JSON "Id" in
    /// AccompanimentId.
    /// </summary>
    public class Accompaniment : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string AccompanimentId { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName { get; set; }

        /// <summary>
        /// Ignored by both SQLite and JSON because it is derived from the two name fields.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public string FullName
        {
            // Null names become empty strings, so both null gives a single space " ".
            get { return FirstName + " " + LastName; }
        }

        /// <summary>
        /// Gets or sets the nric.
        /// </summary>
        /// <value>The nric.</value>
        public string NRIC { get; set; }

        /// <summary>
        /// Gets or sets the relationship.
        /// </summary>
        /// <value>The relationship.</value>
        public string Relationship { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public bool Gender { get; set; }

        /// <summary>
        /// Gets or sets the dob.
        /// </summary>
        /// <value>The dob.</value>
        public DateTime? DOB { get; set; }

        /// <summary>
        /// Every new instance defaults to the localized Singaporean text unless it is overwritten,
        /// and deserialization overwrites it when the payload includes it.
        /// </summary>
        public string Nationality { get; set; } = AppResources.NationalitySingaporean;
    }
}
