// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the position source, the phone's position (PhoneState).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// As Essentials does, the location permission is asked for first; refused, it throws.
        /// </summary>
        public static async Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
            {
                throw new PermissionException("LocationWhenInUse permission was not granted: Denied");
            }

            return PhoneState.Position;
        }
    }
}
