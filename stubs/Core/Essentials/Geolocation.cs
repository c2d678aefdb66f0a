// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the position source. This host has no location provider.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        /// <summary>
        /// No position fix can be had here, so the answer is null, as on a device without a fix.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            return Task.FromResult<Location>(null);
        }
    }
}
