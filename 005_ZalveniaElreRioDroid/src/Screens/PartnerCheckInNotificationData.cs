using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// A partner's notification payload. For a completed clinic check-in, Parameter holds the
    /// check-in as JSON, which the screen reads into CheckInData.
    /// </summary>
    public class PartnerCheckInNotificationData : NotificationData
    {
        public string Parameter { get; set; }

        [JsonIgnore]
        public CheckIn CheckInData { get; set; }
    }
}
