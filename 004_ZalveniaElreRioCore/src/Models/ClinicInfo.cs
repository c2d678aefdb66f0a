/*
 * Describes a clinic as an IMarkerObject: name, address, phone, specialty, type, coordinates,
 * satisfaction and waiting-time ratings, comments and opening hours. Opening hours arrive as
 * separate free-text fields, one general line each for weekdays and weekends plus one per day. The
 * two string properties join these fields into multi-line blocks for the weekday and weekend
 * parts, skipping fields that are empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// ClinicInfo.
    /// </summary>
    public class ClinicInfo : IMarkerObject
    {
        public int Ord { get; set; }

        public string Id { get; set; }

        [JsonProperty("ProviderName")]
        public string ClinicName { get; set; }

        [JsonProperty("FullAddress")]
        public string Address { get; set; }

        [JsonProperty("Phone")]
        public string PhoneNumber { get; set; }

        public string Specialty { get; set; }

        [JsonProperty("Type")]
        public string Type { get; set; }

        /// <summary>
        /// Latitude and Longitude are floats, which keep about seven significant digits.
        /// </summary>
        public float Latitude { get; set; }

        public float Longitude { get; set; }

        /// <summary>
        /// Free-text hour fields, printed exactly as given with no parsing or validation.
        /// </summary>
        public string WeekDay { get; set; }
        public string Weekend { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }

        /// <summary>
        /// Puts the general WeekDay line first, then adds a labelled block for each day from Monday
        /// to Friday that is not empty. For example, with WeekDay empty and Monday "8am-5pm", the
        /// result is "Monday:\n8am-5pm\n". Every piece ends in a newline, so a non-empty result
        /// ends with one, and the result is an empty string when all six fields are empty.
        /// </summary>
        public string WeekDayString => (string.IsNullOrEmpty(WeekDay) ? string.Empty : WeekDay + "\n") +
                                       (string.IsNullOrEmpty(Monday) ? string.Empty : "Monday:\n" + Monday + "\n") +
                                       (string.IsNullOrEmpty(Tuesday) ? string.Empty : "Tueday:\n" + Tuesday + "\n") +
                                       (string.IsNullOrEmpty(Wednesday) ? string.Empty : "Wednesday:\n" + Wednesday + "\n") +
                                       (string.IsNullOrEmpty(Thursday) ? string.Empty : "Thursday:\n" + Thursday + "\n") +
                                       (string.IsNullOrEmpty(Friday) ? string.Empty : "Friday:\n" + Friday + "\n");

        /// <summary>
        /// Applies the same scheme to Weekend, Saturday and Sunday.
        /// </summary>
        public string WeekEndString => (string.IsNullOrEmpty(Weekend) ? string.Empty : Weekend + "\n") +
                                       (string.IsNullOrEmpty(Saturday) ? string.Empty : "Saturday:\n" + Saturday + "\n") +
                                       (string.IsNullOrEmpty(Sunday) ? string.Empty : "Sunday:\n" + Sunday + "\n");

        [JsonProperty("Satisfaction")]
        public int Satisfaction { get; set; }

        [JsonProperty("WaitingTime")]
        public int WaitingTime { get; set; }

        [JsonProperty("Comments")]
        public List<ClinicComment> Comments { get; set; }
    }
}
