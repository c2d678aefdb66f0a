/*
 * Carries the ids and type taken from a postcard notification; the two ids can be set only from
 * within this assembly.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class PostcardNotificationData
    {
        public string PostcardId { get; internal set; }
        public string PostcardRelationId { get; internal set; }
        public PostCardNotificationType PostCardType { get; set; }
    }
}
