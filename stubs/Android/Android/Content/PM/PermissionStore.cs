// Stands in for Android's permission dialog and the stand-in device's user: the user allows each
// permission the app asks for that its manifest declares (what the phone keeps, PhoneState, which
// Xamarin.Essentials reaches too). As the dialog is shown over the activity later, the activity
// pauses, gets the answer and resumes, on its UI thread.
using System.Linq;
using Android.App;
using Android.OS;
using Xamarin.Essentials;

namespace Android.Content.PM
{
    internal static class PermissionStore
    {
        public static Permission Check(string permission) => PhoneState.IsGranted(permission) ? Permission.Granted : Permission.Denied;

        public static void Request(Activity activity, string[] permissions, int requestCode) => Request(activity, permissions, results => activity.OnRequestPermissionsResult(requestCode, permissions, results));

        public static void Request(Activity activity, string[] permissions, System.Action<Permission[]> onResult)
        {
            var results = permissions.Select(p => PhoneState.Request(p) ? Permission.Granted : Permission.Denied).ToArray();
            new Handler(Looper.MainLooper).Post(() => ActivityThread.Current.Over(activity, () => onResult(results)));
        }
    }
}
