/*
 * Loads a postcard for a notification. It uses the scheduled email lookup when the notification
 * type is ScheduledEmail and the ordinary postcard lookup otherwise, passing the id and relation
 * id to either one.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class PostcardManager : BaseManager
    {
        public Postcard GetPostcard(PostcardNotificationData data)
        {
            if (data.PostCardType == PostCardNotificationType.ScheduledEmail)
            {
                return ServiceManager.GetScheduledEmailDetails(data.PostcardId, data.PostcardRelationId);
            }
            else
            {
                return ServiceManager.GetPostCard(data.PostcardId, data.PostcardRelationId);
            }
        }
    }
}
