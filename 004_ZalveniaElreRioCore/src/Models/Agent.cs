/*
 * Holds one agent's profile as a flat record. It is stored as a SQLite row through the
 * BaseAutoIncrease base and is also read from and written to JSON. JsonProperty attributes rename
 * several wire fields. The two computed properties, FullName and GenderText, are marked Ignore and
 * JsonIgnore, so neither the table nor the JSON carries them.
 */
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using System;
using SQLite;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Agent : BaseAutoIncrease
    {
        [JsonProperty("UserId")]
        public string UserId { get; set; }
        public string AgentId { get; set; }
        /// <summary>
        /// Several JSON keys differ from the C# names: "RefNumber" fills ReferenceNumber,
        /// "NoOfProduct" fills NumberOfProduct, "Calendar" fills CalendyUrl and "EStoreLink" fills
        /// EStoreUrl. Renaming either side stops those fields from deserializing.
        /// </summary>
        [JsonProperty("RefNumber")]
        public string ReferenceNumber { get; set; }
        public string AvatarId { get; set; }
        public string AvatarUrl { get; set; }
        public string TypeOfUser { get; set; }
        public string CompanyName { get; set; }
        [JsonProperty("NoOfProduct")]
        public int NumberOfProduct { get; set; }
        public double Premium { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Url { get; set; }
        [JsonProperty("Calendar")]
        public string CalendyUrl { get; set; }
        [JsonProperty("EStoreLink")]
        public string EStoreUrl { get; set; }
        /// <summary>
        /// Joins the names with one space, and a null part becomes empty text. With only LastName
        /// "B" set, the result is " B" with a leading space.
        /// </summary>
        [Ignore, JsonIgnore]
        public string FullName => FirstName + " " + LastName;
        public string NRIC { get; set; }
        public bool Gender { get; set; }
        public string PhoneNumber { get; set; }
        public string PostCode { get; set; }
        public string CompanyNationality { get; set; }
        public string CompanyRegistrationNumber { get; set; }
        public string CompanyWebsite { get; set; }
        public float Rating { get; set; }
        public string RegulatorId { get; set; }
        public string Principle1 { get; set; }
        public string Principle2 { get; set; }
        public string Principle3 { get; set; }
        public Nationality Nationality { get; set; }
        public IntermediaryType IntermediaryType { get; set; }
        public string IntermediaryTypeText { get; set; }
        public int IntermediaryStatus { get; set; }
        public string OfficeAddress { get; set; }
        public DateTime CreatedAtUTC { get; set; }
        public bool IsLinkedToCurrentCustomer { get; set; }
        public string Email { get; set; }
        public bool ActiveBnpl { get; set; }
        public float Percentage { get; set; }
        public string ReasonForReferral { get; set; }
        /// <summary>
        /// False gives AppResources.Female and true gives AppResources.Male, so an unset Gender,
        /// which defaults to false, reads as Female.
        /// </summary>
        [Ignore, JsonIgnore]
        public string GenderText => !Gender ? AppResources.Female : AppResources.Male;
        public string QuickKYCRefLink { get; set; }
    }
}
