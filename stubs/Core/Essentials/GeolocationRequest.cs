// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a request for the current position.
using System;

namespace Xamarin.Essentials
{
    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }
}
