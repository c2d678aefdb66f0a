// Stands in for android.app.NotificationManager: the status bar's notifications by id, shown over
// the app in a window of their own (the notification shade), one line each; a tap starts the
// notification's intent and, for an auto-cancel one, removes it. From Android 8 a notification
// whose channel was never created is dropped.
using System.Collections.Generic;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public sealed class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        private Window _shade;

        private NotificationManager()
        {
        }

        /// <summary>
        /// The notifications shown, by id.
        /// </summary>
        internal Dictionary<int, Notification> Shown { get; } = new Dictionary<int, Notification>();

        /// <summary>
        /// The shade's window while it has a notification, else null.
        /// </summary>
        internal View Shade => Shown.Count == 0 ? null : _shade?.DecorView;

        public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;

        public void Notify(int id, Notification notification)
        {
            if (notification.ChannelId != null && _channels.ContainsKey(notification.ChannelId))
            {
                Shown[id] = notification;
                Refresh();
            }
        }

        public void Cancel(int id)
        {
            Shown.Remove(id);
            Refresh();
        }

        public void CancelAll()
        {
            Shown.Clear();
            Refresh();
        }

        private void Refresh()
        {
            _shade = _shade ?? new Window(Application.Context);
            var lines = new LinearLayout(Application.Context) { Orientation = Orientation.Vertical };
            foreach (var shown in Shown)
            {
                var line = new TextView(Application.Context) { Id = Android.Resource.Id.Title, Text = shown.Value.Title + ": " + shown.Value.Text };
                var id = shown.Key;
                var notification = shown.Value;
                line.Click += (sender, e) =>
                {
                    if (notification.AutoCancel)
                    {
                        Cancel(id);
                    }

                    notification.ContentIntent?.Send();
                };
                lines.AddView(line);
            }

            _shade.SetContentView(lines);
        }
    }
}
