namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// What a notification points at. NotificationType is one of the NotificationType constants;
    /// PostId is the id of the item it names.
    /// </summary>
    public class NotificationData
    {
        public string Id { get; set; }

        public string NotificationType { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string PostId { get; set; }

        public string PolicyId { get; set; }

        public string PostcardRelationId { get; set; }

        public string AgentIdentityId { get; set; }

        /// <summary>
        /// The image id of whoever sent it; none for a notification of the system.
        /// </summary>
        public string SenderAvatarId { get; set; }
    }
}
