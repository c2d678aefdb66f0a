// Stands in for android.content.pm.PackageManager: the app, whose activities are started by
// class, and the phone's own apps (PhoneApps), which answer intents by their action and data.
using System.Collections.Generic;
using System.Linq;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) => QueryIntentActivities(intent, flags).FirstOrDefault();

        /// <summary>
        /// The app's own package, from its manifest.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Android.App.ActivityThread.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }

            var manifest = Android.App.ActivityThread.Manifest;
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = (string)manifest?.Attribute(Android.Content.Res.ResourceStore.AndroidNs + "versionName"),
                VersionCode = int.TryParse((string)manifest?.Attribute(Android.Content.Res.ResourceStore.AndroidNs + "versionCode"), out var code) ? code : 0
            };
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var app = Android.App.PhoneApps.Find(intent);
            return app == null ? new List<ResolveInfo>() : new List<ResolveInfo> { new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = app.Package } } };
        }
    }
}
