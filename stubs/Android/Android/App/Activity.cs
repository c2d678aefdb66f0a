// Stands in for android.app.Activity: a screen with its window, its lifecycle called by the host
// (ActivityThread) in Android's order, and the start of other activities.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        private Window _window;

        public Activity()
        {
        }

        /// <summary>
        /// This stub ignores the handle and ownership, whereas in Xamarin.Android this constructor
        /// wraps the existing Java object.
        /// </summary>
        public Activity(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public Intent Intent { get; set; }

        public Window Window => _window ?? (_window = new Window(this));

        public IWindowManager WindowManager => Views.WindowManager.Instance;

        public Application Application => (Application)Application.Context;

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        internal int RequestCode { get; set; } = -1;

        internal Activity Caller { get; set; }

        internal bool WasStopped { get; set; }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        #region Lifecycle

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        internal virtual void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        internal virtual void PerformStart(bool restart)
        {
            if (restart)
            {
                OnRestart();
            }

            Window.SetShowing(true, false);
            OnStart();
        }

        internal virtual void PerformResume() => OnResume();

        internal virtual void PerformPause() => OnPause();

        internal virtual void PerformStop()
        {
            OnStop();
            Window.SetShowing(false, false);
        }

        internal virtual void PerformDestroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }

        #endregion

        public virtual void OnBackPressed() => Finish();

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        internal virtual void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>
        /// A SingleTask activity already running is started again with this intent.
        /// </summary>
        protected virtual void OnNewIntent(Intent intent)
        {
        }

        internal void DispatchNewIntent(Intent intent) => OnNewIntent(intent);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, Window.ContentParent, false));

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// Runs the action now on the UI thread, else queues it there.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            // With no main looper this stub runs the action at once on the calling thread; on
            // Android a main looper always exists.
            if (looper == null || looper.IsCurrentThread)
            {
                action();
            }
            else
            {
                looper.Post(action);
            }
        }

        public override void StartActivity(Intent intent) => ActivityThread.Current.StartActivity(intent, this, -1);

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.Current.StartActivity(intent, this, requestCode);

        public void SetResult(Result resultCode, Intent data = null)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            if (IsFinishing)
            {
                return;
            }

            IsFinishing = true;
            ActivityThread.Current?.Finish(this);
        }
    }
}
