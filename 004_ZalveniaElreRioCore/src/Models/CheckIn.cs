/*
 * Holds a clinic check-in record read from JSON and builds a registration id from the check-in
 * date and the NRIC of the user currently held in AppData.
 */
using System;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// CheckIn.
    /// </summary>
    public class CheckIn
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("FullertonId")]
        public string FullertonId { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        [JsonProperty("ClinicName")]
        public string ClinicName { get; set; }

        [JsonProperty("FullertonAddress")]
        public string ClinicAddress { get; set; }

        [JsonProperty("CheckInTime")]
        public DateTime? CheckInTime { get; set; }

        [JsonProperty("ReminderTime")]
        public DateTime? ReminderTime { get; set; }

        /// <summary>
        /// The result is rebuilt on every read, so it reflects both the current CheckInTime and the
        /// current user.
        /// </summary>
        public string RegistrationId
        {
            get
            {
                if (CheckInTime.HasValue)
                {
                    var checkInTime = CheckInTime.Value;
                    // With no user in AppData, the literal text "NRIC" stands in its place. For
                    // example, user NRIC "ABC" with a check-in on the 5th day of the 7th month of
                    // a year ending in 24 gives "ABC-050724".
                    var nric = AppData.Instance.User != null ? AppData.Instance.User.NRIC : "NRIC";
                    return $"{nric}-{checkInTime:ddMMyy}";
                }

                // Fixed text returned when no check-in time is set, whatever the user.
                return "NRIC-000000";
            }
        }
    }
}
