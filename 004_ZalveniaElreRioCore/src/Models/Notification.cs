using System;
using Dorveza.Core.Models;
using Newtonsoft.Json;
using SQLite;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A notification kept locally; the server "Id" binds to NotificationId, and what it points
    /// at is in NotificationData.
    /// </summary>
    public class Notification : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string NotificationId { get; set; }

        public NotificationStatus Status { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        [Ignore]
        public string NotificationData { get; set; }
    }
}
