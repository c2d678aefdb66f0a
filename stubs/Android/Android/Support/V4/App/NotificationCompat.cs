// Stands in for the support library's NotificationCompat: builds a notification.
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            /// <summary>
            /// A long text style's text and title replace the short ones.
            /// </summary>
            public Builder SetStyle(BigTextStyle style)
            {
                _notification.Title = style.ContentTitle ?? _notification.Title;
                _notification.Text = style.Text ?? _notification.Text;
                return this;
            }

            /// <summary>
            /// This stub drops the sound, as it drops the defaults and priority below; the
            /// library's builder keeps each.
            /// </summary>
            public Builder SetSound(Android.Net.Uri sound) => this;

            public Builder SetDefaults(int defaults) => this;

            public Builder SetPriority(int priority) => this;

            /// <summary>
            /// Returns the same object on every call, so later setters change it; the library
            /// builds a new notification each time.
            /// </summary>
            public Notification Build() => _notification;
        }

        public class BigTextStyle : Java.Lang.Object
        {
            internal string Text { get; private set; }

            internal string ContentTitle { get; private set; }

            public BigTextStyle BigText(string text)
            {
                Text = text;
                return this;
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                ContentTitle = title;
                return this;
            }
        }
    }
}
