/*
 * Notification states with explicit values, from New 0 to Viewed 3.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum NotificationStatus
    {
        New = 0,
        Notified = 1,
        Read = 2,
        Viewed = 3
	}
}
