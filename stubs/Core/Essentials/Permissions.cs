// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): runtime permissions. No user can grant one here.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Permissions
    {
        /// <summary>
        /// Nobody has granted anything on this host.
        /// </summary>
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().CheckStatusAsync();
        }

        /// <summary>
        /// There is no prompt to show, so the request is refused.
        /// </summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
        {
            return new TPermission().RequestAsync();
        }

        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(PermissionStatus.Denied);
            }

            public virtual Task<PermissionStatus> RequestAsync()
            {
                return Task.FromResult(PermissionStatus.Denied);
            }
        }

        public class ContactsRead : BasePermission
        {
        }
    }
}
