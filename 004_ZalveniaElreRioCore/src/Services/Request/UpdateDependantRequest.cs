/*
 * Sends a dependant's details as a raw body, with each field named by a Json.NET attribute.
 * SetDependant copies every field from a Dependant model, so one call fills the request before it
 * is sent.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;
using System;
namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class UpdateDependantRequest : BaseRequest
    {
        [JsonProperty("DependantId")]
        public string DependantId { get; set; }
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }
        [JsonProperty("LastName")]
        public string LastName { get; set; }
        /// <summary>
        /// DOB stays nullable, so a dependant with no birth date passes through as null.
        /// </summary>
        [JsonProperty("DOB")]
        public DateTime? DOB { get; set; }
        [JsonProperty("Email")]
        public string Email { get; set; }
        [JsonProperty("NRIC")]
        public string NRIC { get; set; }
        [JsonProperty("Gender")]
        public bool Gender { get; set; }
        [JsonProperty("Nationality")]
        public string Nationality { get; set; }
        [JsonProperty("RelationshipRole")]
        public string RelationshipRole { get; set; }
        [JsonProperty("OtherRelationshipRole")]
        public string OtherRelationshipRole { get; set; }
        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;

        public void SetDependant(Dependant dependant) {
            DependantId = dependant.DependantId;
            FirstName = dependant.FirstName;
            LastName = dependant.LastName;
            NRIC = dependant.NRIC;
            DOB = dependant.DOB;
            Email = dependant.Email;
            // Gender must hold a value before this call, because its Value is read into the
            // non-nullable bool field.
            Gender = dependant.Gender.Value;
            Nationality = dependant.Nationality;
            OtherRelationshipRole = dependant.OtherRelationshipRole;
            RelationshipRole = dependant.RelationshipRole;
            PhoneNumber = dependant.PhoneNumber;
        }


    }
}
