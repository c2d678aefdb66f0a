// Stands in for the support library's ContextCompat.
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => PermissionStore.Check(permission);
    }
}
