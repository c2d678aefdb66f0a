/*
 * Wraps Xamarin.Essentials location and reverse-geocoding calls so that every failure surfaces as
 * a null result instead of an exception. Callers cannot tell the cause of a null apart.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.Helpers
{
    public static class GeolocationHelper
    {
        public static async Task<Location> GetCurrentLocationAsync()
        {
            try
            {
                // Asks for medium accuracy and waits up to three seconds.
                var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(3));

                // Any exception not caught by the specific handlers below still reaches the final
                // catch-all, which also returns null.
                return await Geolocation.GetLocationAsync(request);
            }
            catch (FeatureNotSupportedException)
            {
                // Not supported on device
                return null;
            }
            catch (FeatureNotEnabledException)
            {
                // Not enabled on device
                return null;
            }
            catch (PermissionException)
            {
                // Permission not granted
                return null;
            }
            catch (Exception)
            {
                // Unable to get location
                return null;
            }
        }

        /// <summary>
        /// Returns the first placemark for the location, or null when the lookup yields no result,
        /// an empty list or throws.
        /// </summary>
        public static async Task<Placemark> GetPlacemarksAsysnc(Location location)
        {
            try
            {
                // The null-conditional guards against a null result before FirstOrDefault runs.
                var placemark = (await Geocoding.GetPlacemarksAsync(location))?.FirstOrDefault();

                return placemark;
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
                return null;
            }
            catch (Exception)
            {
                // Geocoding failed
                return null;
            }
        }
    }
}
