// Stands in for android.app.PendingIntent: an intent that the system (e.g. a tapped notification)
// starts later on the app's behalf.
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            Intent = intent;
            Flags = flags;
        }

        internal Context Context { get; }

        internal Intent Intent { get; }

        internal PendingIntentFlags Flags { get; }

        /// <summary>
        /// Starts the intent, as from outside the app (a new task, no caller).
        /// </summary>
        public void Send() => ActivityThread.Current.StartActivity(Intent, null, -1);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, flags);
    }
}
