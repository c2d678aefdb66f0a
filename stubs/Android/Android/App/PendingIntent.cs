// Stands in for android.app.PendingIntent: an intent that the system (e.g. a tapped notification)
// starts later on the app's behalf. As on Android, asking again with the same request code, flags
// and an equal intent (action, data, type, package, component, categories; extras not compared)
// gives the pending intent that already exists, keeping its first extras unless UpdateCurrent
// is set; a OneShot one is gone once sent.
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        private static readonly List<PendingIntent> _live = new List<PendingIntent>();

        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        internal Context Context { get; }

        internal int RequestCode { get; }

        internal Intent Intent { get; private set; }

        internal PendingIntentFlags Flags { get; }

        /// <summary>
        /// Starts the intent, as from outside the app (a new task, no caller).
        /// </summary>
        public void Send()
        {
            if ((Flags & PendingIntentFlags.OneShot) != 0)
            {
                _live.Remove(this);
            }

            ActivityThread.Current.StartActivity(Intent, null, -1);
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            var key = flags & ~PendingIntentFlags.UpdateCurrent;
            var existing = _live.FirstOrDefault(p => p.RequestCode == requestCode && p.Flags == key && FilterEquals(p.Intent, intent));
            if (existing == null)
            {
                existing = new PendingIntent(context, requestCode, intent, key);
                _live.Add(existing);
            }
            else if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
            {
                existing.Intent = intent;
            }

            return existing;
        }

        private static bool FilterEquals(Intent a, Intent b) =>
            a.Action == b.Action && a.Data?.ToString() == b.Data?.ToString() && a.Type == b.Type && a.Package == b.Package
            && a.Component == b.Component && a.ComponentName?.PackageName == b.ComponentName?.PackageName
            && a.ComponentName?.ClassName == b.ComponentName?.ClassName && new HashSet<string>(a.Categories).SetEquals(b.Categories);
    }
}
