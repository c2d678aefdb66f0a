/*
 * Models an event booking as carried in JSON. Two enums give its status and recurrence, Booking
 * holds the schedule, organizer, price and attachments, and BookingAttachment describes each
 * attached file. Booking stores the day (WhenFrom) and the clock time (StartTime, as text)
 * separately and joins them only in its two display strings. BookingAttachment works out its MIME
 * type from the extension on first read and keeps it for later reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dorveza.Core.Models;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// The numbers start at 1, so an unset status of 0 matches no member. Newtonsoft writes enums
    /// as their numbers by default, so changing these values would change what is sent and read.
    /// </summary>
    public enum BookingStatus
    {
        /// <summary>
        /// For invitee to accept or reject a booking.
        /// </summary>
        PendingApproval = 1,
        /// <summary>
        /// Invitee accepted the booking.
        /// </summary>
        Accepted = 2,
        /// <summary>
        /// Booking was sent through email but invitee chose to add to my agenda in the portal.
        /// </summary>
        InvitationSent = 3,
        /// <summary>
        /// Booking was completed and signalr will move the booking entry into past.
        /// </summary>
        Completed = 4,
        /// <summary>
        /// Registered attendee chose to cancel his booking.
        /// </summary>
        Canceled = 5
    }

    /// <summary>
    /// Also starts at 1, so a RecurringType left at its default of 0 matches no member.
    /// </summary>
    public enum BookingRecurringType
    {
        NotRecurring = 1,
        Everyday = 2,
        EveryWeek = 3,
        EveryMonth = 4,
        EveryYear = 5
    }

    /// <summary>
    /// Booking.
    /// </summary>
    public class Booking : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string BookingId { get; set; }

        [JsonProperty("Status")]
        public BookingStatus Status { get; set; }

        [JsonProperty("EventType")]
        public string EventType { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }

        /// <summary>
        /// Only the date part of WhenFrom appears in the display strings below; the hour shown
        /// there comes from StartTime.
        /// </summary>
        [JsonProperty("WhenFrom")]
        public DateTime WhenFrom { get; set; }

        [JsonProperty("WhenTo")]
        public DateTime WhenTo { get; set; }

        /// <summary>
        /// Kept as text. The display strings parse it with the exact pattern HH:mm:ss, so a value
        /// without seconds such as "09:30", or null, makes them throw instead of returning a
        /// string.
        /// </summary>
        [JsonProperty("StartTime")]
        public string StartTime { get; set; }

        [JsonProperty("EndTime")]
        public string EndTime { get; set; }

        [JsonProperty("Location")]
        public string Location { get; set; }

        [JsonProperty("Price")]
        public double Price { get; set; }

        [JsonProperty("Organizer")]
        public string Organizer { get; set; }

        [JsonProperty("OrganizerUserId")]
        public string OrganizerUserId { get; set; }

        [JsonProperty("OrganizerAvatarFileId")]
        public string OrganizerAvatarFileId { get; set; }

        [JsonProperty("Description")]
        public string Description { get; set; }

        [JsonProperty("RecurringType")]
        public BookingRecurringType RecurringType { get; set; }

        [JsonProperty("Attachments")]
        public List<BookingAttachment> Attachments { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        #region Renew

        /// <summary>
        /// Parses StartTime with the current culture and reformats it as a 12-hour time, so
        /// "14:05:00" becomes "2:05 PM" (the AM/PM text follows the current culture). It then
        /// appends the fixed label " SGT - " and the WhenFrom date as two-digit day, short month
        /// and four-digit year in the invariant culture. No time-zone conversion takes place; SGT
        /// is literal text.
        /// </summary>
        public string TimeDate => DateTime.ParseExact(StartTime, "HH:mm:ss", null).ToString("h:mm tt") + " SGT - " +
            WhenFrom.ToString("dd MMM yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// Uses the same time and date parts as TimeDate, laid out as "time - SGT / date /
        /// location". A null Location is shown as "-", but an empty string is kept, which leaves
        /// nothing after the last slash.
        /// </summary>
        public string TimeDateLocation => DateTime.ParseExact(StartTime, "HH:mm:ss", null).ToString("h:mm tt") + " - SGT / " +
            WhenFrom.ToString("dd MMM yyyy", CultureInfo.InvariantCulture) + " / " + (Location ?? "-");

        #endregion
    }

    /// <summary>
    /// Describes one file attached to a booking. FullPath, Data and ContentType are excluded from
    /// JSON, so they are never filled by deserialisation or sent; they only hold what code sets on
    /// the object.
    /// </summary>
    public class BookingAttachment
    {
        /// <summary>
        /// Cache behind ContentType; null or empty means the type has not been worked out yet.
        /// </summary>
        private string contentType;

        /// <summary>
        /// Id
        /// </summary>
        /// <value>The identifier.</value>
        [JsonProperty("Id")]
        public string Id { get; set; }

        /// <summary>
        /// The JSON key FileType is read into Extension. ContentType compares it case-sensitively
        /// with a leading dot, so ".pdf" matches while ".PDF" or "pdf" does not.
        /// </summary>
        [JsonProperty("FileType")]
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; set; }

        [JsonIgnore]
        public string FullPath { get; set; }

        [JsonIgnore]
        public byte[] Data { get; set; }

        [JsonIgnore]
        public string ContentType
        {
            get
            {
                // Works out the type only while the cache is empty. Once a value is stored, later
                // changes to Extension no longer affect the result, until ContentType is set to
                // null or empty again.
                if (string.IsNullOrEmpty(this.contentType))
                {
                    switch (this.Extension)
                    {
                        case ".pdf":
                            this.contentType = "application/pdf";
                            break;
                        case ".doc":
                            this.contentType = "application/msword";
                            break;
                        case ".docx":
                            this.contentType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                            break;
                        // Any other extension, including null, ".jpg" or ".PDF", is reported as
                        // image/png.
                        default:
                            this.contentType = "image/png";
                            break;
                    }
                }

                return this.contentType;
            }
            // An explicitly set non-empty value takes precedence over the extension mapping and is
            // returned as is.
            set { contentType = value; }
        }
    }
}
