// Stands in for android.content.pm.PackageManager. The stand-in device has only the app, whose
// activities are started by class, so no activity answers an intent by its action.
using System.Collections.Generic;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) => null;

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

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }
}
