/*
 * Holds a user's profile and tokens as a SecureModel, with three kinds of attribute on the
 * properties. Secure marks the username and both tokens. KeyProfile marks the core identity and
 * contact fields. LocalizedDetailProperty gives each displayed field a label key, an order number
 * and, where needed, a format or a handler with arguments. KeyProfileAttribute, declared at the
 * end, only records a true or false flag for other code to read.
 */
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using System.Xml.Serialization;
using SQLite;
using System;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Implementations.DetailProperty;

namespace Zalvenia.ElreRio.Core.Models
{
    public class User : SecureModel
    {
        #region Properties
        public string UserId { get; set; }
        /// <summary>
        /// Username is the only property that carries all three of Secure, KeyProfile and
        /// LocalizedDetailProperty.
        /// </summary>
        [Secure("")]
        [KeyProfile(true)]
        [LocalizedDetailProperty(nameof(Username))]
        public string Username { get; set; }

        [KeyProfile(true)]
        [LocalizedDetailProperty(nameof(FirstName), true, false, 1)]
        public string FirstName { get; set; }

        [KeyProfile(true)]
        [LocalizedDetailProperty(nameof(LastName), true, false, 2)]
        public string LastName { get; set; }

        /// <summary>
        /// Excluded from the table and JSON. It joins the names with one space, so a null part
        /// leaves a leading or trailing space.
        /// </summary>
        [Ignore, JsonIgnore]
        public string FullName => FirstName + " " + LastName;

        [KeyProfile(true)]
        [LocalizedDetailProperty("MobilePhone", false, true, 10)]
        public string PhoneNumber { get; set; }

        [KeyProfile(true)]
        [LocalizedDetailProperty("EmailAddress", 11)]
        public string Email { get; set; }

        [LocalizedDetailProperty(nameof(Gender), 4, typeof(BooleanDetailPropertyHandler), new object[] { "Male", "Female" })]
        public bool Gender { get; set; }

        [LocalizedDetailProperty(nameof(MaritalStatus), 5)]
        public MaritalStatus MaritalStatus { get; set; }

        /// <summary>
        /// Starts as today's local date at midnight, taken when the object is created. The
        /// attribute displays it with the dd-MMM-yyyy format.
        /// </summary>
        [KeyProfile(true)]
        [LocalizedDetailProperty(nameof(DOB), 3, null, "dd-MMM-yyyy")]
        public DateTime DOB { get; set; } = DateTime.Today;
        public string Address { get; set; }
        /// <summary>
        /// Avatar is skipped by JSON, while AvatarId is not.
        /// </summary>
        [JsonIgnore]
        public string Avatar { get; set; }
        public string Postcode { get; set; }

        [LocalizedDetailProperty(nameof(Nationality), 7)]
        public string Nationality { get; set; }
        [LocalizedDetailProperty(nameof(NRIC), false, true, 8)]
        public string NRIC { get; set; }
        public string AvatarId { get; set; }

        [LocalizedDetailProperty("PassPortNumber", 9)]
        public string Passport { get; set; }
        public DateTime RegisterDate { get; set; }

        /// <summary>
        /// The JSON keys are singular, NumberOfAgent and NumberOfInsurance, while the properties
        /// are plural.
        /// </summary>
        [JsonProperty("NumberOfAgent")]
        public int NumberOfAgents { get; set; }

        [JsonProperty("NumberOfInsurance")]
        public int NumberOfInsurances { get; set; }

        /// <summary>
        /// Both tokens are marked Secure, as Username is; TokenType is not.
        /// </summary>
        [Secure("")]
        public string AccessToken { get; set; }
        [Secure("")]
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }

        [JsonIgnore]
        public bool ChangePasswordRequired { get; set; }

        /// <summary>
        /// Like Property.Country, this uses KeyValueDetailPropertyHandler with a "{0}" key pattern
        /// and a default key.
        /// </summary>
        [LocalizedDetailProperty(nameof(CitizenType), 6, typeof(KeyValueDetailPropertyHandler), new object[] { "CitizenType{0}", "CitizenTypeSingaporean" })]
        public string CitizenType { get; set; }

        public bool SubscribedEmailNotification { get; set; }
        public bool IsGrabpayLinked { get; set; }
        public bool IsGrabPayBound { get; set; }
        public string GrabPayCustomerId { get; set; }
        public string Url { get; set; }

        [LocalizedDetailProperty(nameof(OccupationType), 12)]
        public string OccupationType { get; set; }

        [LocalizedDetailProperty(nameof(Occupation), 13)]
        public string Occupation { get; set; }

        [LocalizedDetailProperty(nameof(EmploymentStatus), 14)]
        public string EmploymentStatus { get; set; }

        [LocalizedDetailProperty(nameof(Language), 15)]
        public string Language { get; set; }

        [LocalizedDetailProperty("EducationLevel", 16)]
        public string EducationalLevel { get; set; }
        #endregion
    }

    /// <summary>
    /// Declares no AttributeUsage, so the .NET defaults apply: it may be placed on any target, only
    /// once per target, and it is inherited.
    /// </summary>
    public class KeyProfileAttribute : Attribute
    {
        public bool IsKeyProfile { get; set; }

        public KeyProfileAttribute(bool isKeyProfile)
        {
            IsKeyProfile = isKeyProfile;
        }
    }
}
