// Stands in for android.app.NotificationManager: the status bar's notifications by id. From
// Android 8 a notification whose channel was never created is dropped.
using System.Collections.Generic;

namespace Android.App
{
    public sealed class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        private NotificationManager()
        {
        }

        /// <summary>
        /// The notifications shown, by id.
        /// </summary>
        internal Dictionary<int, Notification> Shown { get; } = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;

        public void Notify(int id, Notification notification)
        {
            if (notification.ChannelId != null && _channels.ContainsKey(notification.ChannelId))
            {
                Shown[id] = notification;
            }
        }

        public void Cancel(int id) => Shown.Remove(id);

        public void CancelAll() => Shown.Clear();
    }
}
