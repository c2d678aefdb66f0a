// Stands in for android.location.LocationManager. This host has no location provider (as the
// position source of the core stand-ins), so a listener is kept but no fix ever comes.
using System.Collections.Generic;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        internal static readonly LocationManager Instance = new LocationManager();

        private readonly List<ILocationListener> _listeners = new List<ILocationListener>();

        private LocationManager()
        {
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) => _listeners.Add(listener);

        public void RemoveUpdates(ILocationListener listener) => _listeners.Remove(listener);

        public Location GetLastKnownLocation(string provider) => null;
    }
}
