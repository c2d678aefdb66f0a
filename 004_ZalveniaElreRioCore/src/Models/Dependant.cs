using System;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using SQLite;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A dependant of the customer, with the JSON keys UpdateDependantRequest sends.
    /// </summary>
    public class Dependant : BaseAutoIncrease, IAnswerDetailsObject
    {
        public string DependantId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? DOB { get; set; }

        public string Email { get; set; }

        public string NRIC { get; set; }

        /// <summary>
        /// Null until chosen; true is male, as in User.
        /// </summary>
        public bool? Gender { get; set; }

        public string Nationality { get; set; }

        /// <summary>
        /// A Relationship name (Spouse, Kids, ...); with "Others", OtherRelationshipRole says which.
        /// </summary>
        public string RelationshipRole { get; set; }

        public string OtherRelationshipRole { get; set; }

        public string PhoneNumber { get; set; }

        [Ignore, JsonIgnore]
        public string FullName => FirstName + " " + LastName;

        /// <summary>
        /// How the dependant is named in answer lists.
        /// </summary>
        [Ignore, JsonIgnore]
        public string Title => FullName;

        [Ignore, JsonIgnore]
        public string RelationshipText => string.IsNullOrEmpty(OtherRelationshipRole) ? RelationshipRole : OtherRelationshipRole;
    }
}
