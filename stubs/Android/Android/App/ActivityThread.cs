// Stands in for Android's ActivityThread and activity manager, for the one app on the stand-in
// device: starts the Application and the launcher activity, keeps the activity stack, and calls
// each activity's lifecycle in Android's order (the old one pauses before the new one is created,
// and stops once the new one is resumed). A start or finish asked for during another is done
// when that one ends, as Android queues them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public sealed class ActivityThread
    {
        private const int Created = 1;
        private const int Started = 2;
        private const int Resumed = 3;

        private readonly List<Activity> _stack = new List<Activity>();
        private readonly Dictionary<Activity, int> _states = new Dictionary<Activity, int>();
        private readonly Queue<Action> _pending = new Queue<Action>();
        private bool _busy;

        private ActivityThread(Application application)
        {
            Application = application;
        }

        public static ActivityThread Current { get; private set; }

        public static string PackageName { get; private set; } = "app";

        /// <summary>
        /// The root of the app's AndroidManifest.xml, when it has one.
        /// </summary>
        internal static XElement Manifest { get; private set; }

        public Application Application { get; }

        public Activity TopActivity => _stack.LastOrDefault();

        /// <summary>
        /// The app's shared preferences by name, kept in memory for this run.
        /// </summary>
        internal Dictionary<string, ISharedPreferences> Preferences { get; } = new Dictionary<string, ISharedPreferences>();

        public IReadOnlyList<Activity> Activities => _stack;

        /// <summary>
        /// The top activity's window, then the dialogs shown over it, oldest first.
        /// </summary>
        public IEnumerable<View> Windows => _stack.Count == 0 ? Enumerable.Empty<View>() : new[] { TopActivity.Window.DecorView }.Concat(Dialogs.Select(w => w.DecorView));

        private IEnumerable<Window> Dialogs => Window.Shown.Where(w => w.Context == TopActivity);

        /// <summary>
        /// Starts the app in the assembly as the launcher does: the main looper on this thread,
        /// its [Application] class (else a plain Application), then its MainLauncher activity.
        /// </summary>
        public static ActivityThread Launch(Assembly app)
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

            return Start((Application)Activator.CreateInstance(applicationType), launcher);
        }

        /// <summary>
        /// Starts the application, then the given activity, on this thread.
        /// </summary>
        public static ActivityThread Start(Application application, Type activityType)
        {
            Looper.PrepareMainLooper();
            Current = new ActivityThread(application);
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

        internal void StartActivity(Intent intent, Activity caller, int requestCode)
        {
            if (intent.Component == null)
            {
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            }

            Run(() => Launch(intent, caller, requestCode));
        }

        internal void Finish(Activity activity) => Run(() => Remove(activity));

        private void Launch(Intent intent, Activity caller, int requestCode)
        {
            var previous = TopActivity;
            if (previous != null && _states[previous] == Resumed)
            {
                Move(previous, Started);
            }

            var activity = (Activity)Activator.CreateInstance(intent.Component);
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

            if (previous != null && _stack.Contains(previous))
            {
                Move(previous, Created);
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    _stack.Remove(previous);
                    Move(previous, 0);
                }
            }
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
