// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the answer to a permission request.
namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4
    }
}
