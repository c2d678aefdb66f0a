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

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }
}
