// Stands in for ShortcutBadger (me.leolin.shortcutbadger, not served here): the unread count on the
// app's launcher icon, kept.
using Android.Content;

namespace ME.Leolin.Shortcutbadger
{
    public sealed class ShortcutBadger : Java.Lang.Object
    {
        /// <summary>
        /// The count shown on the icon; 0 shows none.
        /// </summary>
        public static int Count { get; private set; }

        public static bool ApplyCount(Context context, int badgeCount)
        {
            Count = badgeCount < 0 ? 0 : badgeCount;
            return true;
        }

    }
}
