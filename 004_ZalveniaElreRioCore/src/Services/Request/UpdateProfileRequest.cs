/*
 * Sends the user's profile as a raw body, with each field named by a Json.NET attribute.
 * UpdateProfile copies every field from a User model in one call and cuts the birth date down to
 * its calendar day.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System;
namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class UpdateProfileRequest : BaseRequest
    {
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }
        [JsonProperty("LastName")]
        public string LastName { get; set; }
        [JsonProperty("Email")]
        public string Email { get; set; }
        [JsonProperty("NRIC")]
        public string NRIC { get; set; }
        [JsonProperty("Nationality")]
        public string Nationality { get; set; }
        [JsonProperty("Gender")]
        public bool Gender { get; set; }
        [JsonProperty("Passport")]
        public string Passport { get; set; }
        [JsonProperty("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("DOB")]
        public DateTime? DOB { get; set; }
        [JsonProperty("MaritalStatus")]
        public MaritalStatus MaritalStatus { get; set; }
        [JsonProperty("CitizenType")]
        public string CitizenType { get; set; }
        /// <summary>
        /// Unlike the other fields, this property has no JsonProperty attribute, so Json.NET would
        /// use the property's own name.
        /// </summary>
        public bool SubscribedEmailNotification { get; set; }
        [JsonProperty("OccupationType")]
        public string OccupationType { get; set; }
        [JsonProperty("Occupation")]
        public string Occupation { get; set; }
        [JsonProperty("EmploymentStatus")]
        public string EmploymentStatus { get; set; }
        [JsonProperty("Language")]
        public string Language { get; set; }
        [JsonProperty("EducationalLevel")]
        public string EducationalLevel { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;

        public void UpdateProfile(User user) {
            FirstName = user.FirstName;
            LastName = user.LastName;
            Email = user.Email;
            NRIC = user.NRIC;
            Gender = user.Gender;
            Nationality = user.Nationality;
            Passport = user.Passport;
            PhoneNumber = user.PhoneNumber;
            // The date is rebuilt from year, month and day only, which drops the time of day. A
            // DOB of 12 May 1990 14:30 becomes 12 May 1990 00:00, with DateTimeKind Unspecified.
            DOB = new DateTime(user.DOB.Year, user.DOB.Month, user.DOB.Day);
            MaritalStatus = user.MaritalStatus;
            CitizenType = user.CitizenType;
            SubscribedEmailNotification = user.SubscribedEmailNotification;
            OccupationType = user.OccupationType;
            Occupation = user.Occupation;
            EmploymentStatus = user.EmploymentStatus;
            Language = user.Language;
            EducationalLevel = user.EducationalLevel;
        } 

    }
}
