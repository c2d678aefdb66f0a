// Stands in for the stand-in device's permission settings and its user: a permission is granted
// once the app has asked for it, and the user grants every request. The answer reaches the
// activity later, on its UI thread, as after Android's permission dialog.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace Android.Content.PM
{
    internal static class PermissionStore
    {
        private static readonly HashSet<string> _granted = new HashSet<string>();

        public static Permission Check(string permission) => _granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static void Request(Activity activity, string[] permissions, int requestCode) => Request(permissions, results => activity.OnRequestPermissionsResult(requestCode, permissions, results));

        public static void Request(string[] permissions, System.Action<Permission[]> onResult)
        {
            foreach (var permission in permissions)
            {
                _granted.Add(permission);
            }

            var results = permissions.Select(Check).ToArray();
            new Handler(Looper.MainLooper).Post(() => onResult(results));
        }
    }
}
