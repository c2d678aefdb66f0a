// Stands in for Android's ActivityThread and activity manager, for the one app on the stand-in
// device: starts the Application and the launcher activity, keeps the activity stack, and calls
// each activity's lifecycle in Android's order (the old one pauses before the new one is created,
// and stops once the new one is resumed). A start or finish asked for during another is done
// when that one ends, as Android queues them. An intent that names no activity goes to the
// phone's own apps (PhoneApps); a SingleTask activity already running gets a new intent through
// OnNewIntent. The app's data (shared preferences, files) is kept in a folder of the system's
// temporary folder, android-device/data/PACKAGE, which a fresh install empties first; push
// messages go to the app's Firebase messaging service. The app runs with the phone's locale, en-SG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Firebase.Messaging;

namespace Android.App
{
    public sealed class ActivityThread
    {
        private const int Created = 1;
        private const int Started = 2;
        private const int Resumed = 3;
        private const string PhoneLocale = "en-SG";

        private readonly List<Activity> _stack = new List<Activity>();
        private readonly Dictionary<Activity, int> _states = new Dictionary<Activity, int>();
        private readonly Queue<Action> _pending = new Queue<Action>();
        private bool _busy;
        private readonly Assembly _app;

        private ActivityThread(Application application, Assembly app)
        {
            Application = application;
            _app = app;
        }

        public static ActivityThread Current { get; private set; }

        public static string PackageName { get; private set; } = "app";

        /// <summary>
        /// The root of the app's AndroidManifest.xml, when it has one.
        /// </summary>
        internal static XElement Manifest { get; private set; }

        /// <summary>
        /// The app's data folder.
        /// </summary>
        internal static string DataPath => Path.Combine(Path.GetTempPath(), "android-device", "data", PackageName);

        public Application Application { get; }

        public Activity TopActivity => _stack.LastOrDefault();

        /// <summary>
        /// The app's shared preferences by name, read from its data folder once in this run.
        /// </summary>
        internal Dictionary<string, ISharedPreferences> Preferences { get; } = new Dictionary<string, ISharedPreferences>();

        public IReadOnlyList<Activity> Activities => _stack;

        /// <summary>
        /// The top activity's window, then the dialogs shown over it, oldest first.
        /// </summary>
        public IEnumerable<View> Windows => _stack.Count == 0 ? Enumerable.Empty<View>() : new[] { TopActivity.Window.DecorView }.Concat(Dialogs.Select(w => w.DecorView)).Concat(new[] { NotificationManager.Instance.Shade }.Where(v => v != null));

        private IEnumerable<Window> Dialogs => Window.Shown.Where(w => w.Context == TopActivity);

        /// <summary>
        /// Starts the app in the assembly as the launcher does: the main looper on this thread,
        /// its [Application] class (else a plain Application), then its MainLauncher activity.
        /// A fresh install starts without the data of an earlier run.
        /// </summary>
        public static ActivityThread Launch(Assembly app, bool freshInstall = false)
        {
            var types = app.GetTypes();
            var applicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null) ?? typeof(Application);
            var launcher = types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new ActivityNotFoundException("No activity with MainLauncher = true in " + app.GetName().Name);
            using (var manifest = app.GetManifestResourceStream("AndroidManifest.xml"))
            {
                Manifest = manifest == null ? null : XDocument.Load(manifest).Root;
                PackageName = (string)Manifest?.Attribute("package") ?? app.GetName().Name.ToLowerInvariant();
            }

            try
            {
                // The phone's locale, Singapore's English, is the app process's culture, as
                // Xamarin.Android's runtime takes the phone's; without culture data (.NET's
                // invariant globalization mode) the invariant culture stays. Numbers take the two
                // decimal digits that runtime gives en-SG, where .NET's ICU data gives three.
                var locale = new CultureInfo(PhoneLocale);
                locale.NumberFormat.NumberDecimalDigits = 2;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = locale;
            }
            catch (CultureNotFoundException)
            {
            }

            if (freshInstall && Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }

            Xamarin.Essentials.PhoneState.Install(Manifest?.Elements("uses-permission").Select(e => (string)e.Attribute(Content.Res.ResourceStore.AndroidNs + "name")) ?? Enumerable.Empty<string>(), freshInstall);

            return Start((Application)Activator.CreateInstance(applicationType), launcher);
        }

        /// <summary>
        /// Starts the application, then the given activity, on this thread.
        /// </summary>
        public static ActivityThread Start(Application application, Type activityType)
        {
            Looper.PrepareMainLooper();
            Current = new ActivityThread(application, activityType.Assembly);
            Application.Context = application;
            application.OnCreate();
            Current.StartActivity(new Intent(application, activityType), null, -1);
            return Current;
        }

        /// <summary>
        /// The back key: cancels the top dialog, else goes to the top activity's OnBackPressed.
        /// </summary>
        public void Back() => Run(() =>
        {
            var dialog = Dialogs.LastOrDefault()?.Dialog;
            if (dialog != null)
            {
                dialog.Cancel();
            }
            else
            {
                TopActivity?.OnBackPressed();
            }
        });

        /// <summary>
        /// Delivers a push message to the app's Firebase messaging service (the service whose
        /// intent filter takes com.google.firebase.MESSAGING_EVENT) as Google Play services does:
        /// on a worker thread of its own, where an exception stops the app.
        /// </summary>
        public void Push(IDictionary<string, string> data)
        {
            var type = _app.GetTypes().FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")))
                ?? throw new InvalidOperationException("The app has no Firebase messaging service");
            var service = (FirebaseMessagingService)Activator.CreateInstance(type);
            service.OnCreate();
            new Thread(() => service.OnMessageReceived(new RemoteMessage(data))) { IsBackground = true }.Start();
        }

        internal void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            var type = intent.Component;
            if (type == null)
            {
                intent = intent.Action == Intent.ActionChooser ? (Intent)intent.GetExtra(Intent.ExtraIntent) : intent;
                type = PhoneApps.Find(intent) != null ? typeof(PhoneApps.PhoneAppActivity) : throw new ActivityNotFoundException("No Activity found to handle " + intent);
            }

            Run(() => Launch(type, intent, caller, requestCode));
        }

        internal void Finish(Activity activity) => Run(() => Remove(activity));

        /// <summary>
        /// A system dialog over the activity (such as the permission dialog): the activity pauses
        /// while it shows, hears its answer, then resumes.
        /// </summary>
        internal void Over(Activity activity, Action answer) => Run(() =>
        {
            var resumed = _states.TryGetValue(activity, out var state) && state == Resumed;
            if (resumed)
            {
                Move(activity, Started);
            }

            answer();
            if (resumed && _stack.Contains(activity))
            {
                Move(activity, Resumed);
            }
        });

        private void Launch(Type type, Intent intent, Activity caller, int requestCode)
        {
            var running = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTask ? _stack.FirstOrDefault(a => a.GetType() == type) : null;
            if (running != null)
            {
                NewIntent(running, intent);
                return;
            }

            var previous = TopActivity;
            if (previous != null && _states[previous] == Resumed)
            {
                Move(previous, Started);
            }

            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            _stack.Add(activity);
            _states[activity] = 0;
            Move(activity, Created);
            if (!activity.IsFinishing)
            {
                Move(activity, Resumed);
            }

            if (previous != null && _stack.Contains(previous) && !activity.IsFinishing)
            {
                Move(previous, Created);
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    _stack.Remove(previous);
                    Move(previous, 0);
                }
            }
        }

        /// <summary>
        /// The activities over the running one finish, and it gets the intent while paused.
        /// </summary>
        private void NewIntent(Activity running, Intent intent)
        {
            foreach (var above in _stack.Skip(_stack.IndexOf(running) + 1).Reverse().ToList())
            {
                Move(above, Created);
                _stack.Remove(above);
                Move(above, 0);
            }

            Move(running, Started);
            running.DispatchNewIntent(intent);
            Move(running, Resumed);
        }

        private void Remove(Activity activity)
        {
            if (!_stack.Contains(activity))
            {
                return;
            }

            var wasTop = activity == TopActivity;
            if (_states[activity] == Resumed)
            {
                Move(activity, Started);
            }

            _stack.Remove(activity);
            var next = TopActivity;
            if (wasTop && next != null)
            {
                if (activity.Caller == next && activity.RequestCode >= 0)
                {
                    next.DispatchActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                }

                Move(next, Resumed);
            }

            Move(activity, 0);
        }

        /// <summary>
        /// Calls the lifecycle methods between the activity's state and the target, in order.
        /// </summary>
        private void Move(Activity activity, int target)
        {
            var state = _states[activity];
            while (state != target)
            {
                if (state < target)
                {
                    state++;
                    _states[activity] = state;
                    if (state == Created)
                    {
                        activity.PerformCreate(null);
                    }
                    else if (state == Started)
                    {
                        activity.PerformStart(activity.WasStopped);
                    }
                    else
                    {
                        activity.PerformResume();
                    }
                }
                else
                {
                    state--;
                    _states[activity] = state;
                    if (state == Started)
                    {
                        activity.PerformPause();
                    }
                    else if (state == Created)
                    {
                        activity.WasStopped = true;
                        activity.PerformStop();
                    }
                    else
                    {
                        _states.Remove(activity);
                        activity.PerformDestroy();
                    }
                }
            }
        }

        private void Run(Action operation)
        {
            _pending.Enqueue(operation);
            if (_busy)
            {
                return;
            }

            _busy = true;
            try
            {
                while (_pending.Count > 0)
                {
                    _pending.Dequeue()();
                }
            }
            finally
            {
                _busy = false;
                _pending.Clear();
            }
        }
    }
}
