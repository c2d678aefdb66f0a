// Stands in for android.content.Context: the app's package, resources, services and the start of
// activities, for the one app that this host runs. Activities reach the host (ActivityThread)
// through it.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";
        public const string WindowService = "window";


        public virtual Resources Resources => Resources.App;

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => ActivityThread.PackageName;

        public virtual Resources.Theme Theme => Resources.NewTheme();

        public virtual Res.AssetManager Assets { get; } = new Res.AssetManager();

        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        /// <summary>
        /// Grants another app access to a URI; the stand-in device has no other app.
        /// </summary>
        public virtual void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags)
        {
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public virtual object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Views.InputMethods.InputMethodManager();
                case LayoutInflaterService:
                    return new Views.LayoutInflater(this);
                case LocationService:
                    return Locations.LocationManager.Instance;
                case NotificationService:
                    return App.NotificationManager.Instance;
                case WindowService:
                    return Views.WindowManager.Instance;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The app's private files folder (in the app's data folder, ActivityThread.DataPath), made on first use.
        /// </summary>
        public virtual Java.IO.File FilesDir => DataDir("files");

        public virtual Java.IO.File CacheDir => DataDir("cache");

        /// <summary>
        /// No other app runs on the stand-in device, and the app registers no receiver.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
        }

        private Java.IO.File DataDir(string name)
        {
            var dir = new Java.IO.File(System.IO.Path.Combine(ActivityThread.DataPath, name));
            dir.Mkdirs();
            return dir;
        }

        public virtual void StartActivity(Intent intent) => ActivityThread.Current.StartActivity(intent, null, -1);

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>
        /// One store per name, kept in the app's data folder.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            var stores = ActivityThread.Current.Preferences;
            lock (stores)
            {
                if (!stores.TryGetValue(name, out var preferences))
                {
                    stores[name] = preferences = new SharedPreferences(System.IO.Path.Combine(ActivityThread.DataPath, "shared_prefs", name + ".xml"));
                }

                return preferences;
            }
        }

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(Resources, set, attrs);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
    }
}
