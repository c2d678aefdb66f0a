// Stands in for the support library's ActivityCompat: permission requests go to the stand-in
// device's user (PermissionStore), who grants what the manifest declares, so no rationale is ever
// due.
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Content;

namespace Android.Support.V4.App
{
    public class ActivityCompat : ContextCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => PermissionStore.Request(activity, permissions, requestCode);
    }
}
