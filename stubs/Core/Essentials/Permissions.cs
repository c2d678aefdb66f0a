// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): runtime permissions, each the Android permissions it stands for, asked of the
// phone's user (PhoneState), who allows what the app's manifest declares.
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().CheckStatusAsync();
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().RequestAsync();
        }

        public abstract class BasePermission
        {
            /// <summary>
            /// The Android permissions this one stands for.
            /// </summary>
            internal abstract string[] AndroidPermissions { get; }

            public virtual Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(AndroidPermissions.All(PhoneState.IsGranted) ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            /// <summary>
            /// As Essentials does, a permission that the manifest does not declare throws.
            /// </summary>
            public virtual Task<PermissionStatus> RequestAsync()
            {
                var undeclared = AndroidPermissions.FirstOrDefault(p => !PhoneState.Declared.Contains(p));
                if (undeclared != null)
                {
                    throw new PermissionException("You need to declare using the permission: `" + undeclared + "` in your AndroidManifest.xml");
                }

                return Task.FromResult(AndroidPermissions.Select(PhoneState.Request).ToList().All(g => g) ? PermissionStatus.Granted : PermissionStatus.Denied);
            }
        }

        public class ContactsRead : BasePermission
        {
            internal override string[] AndroidPermissions => new[] { "android.permission.READ_CONTACTS" };
        }

        public class LocationWhenInUse : BasePermission
        {
            internal override string[] AndroidPermissions => new[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION" };
        }
    }
}
