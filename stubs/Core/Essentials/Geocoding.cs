// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): reverse geocoding. This host has no geocoder.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geocoding
    {
        /// <summary>
        /// No geocoder answers here, so no placemark is found.
        /// </summary>
        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(Location location)
        {
            return Task.FromResult(Enumerable.Empty<Placemark>());
        }
    }
}
