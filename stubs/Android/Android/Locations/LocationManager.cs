// Stands in for android.location.LocationManager: every provider gives the phone's position
// (PhoneState, which Xamarin.Essentials' Geolocation gives too). The phone does not move, so a
// listener gets one fix, on the UI thread, and no later one.
using System.Collections.Generic;
using Android.OS;
using Xamarin.Essentials;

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

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            _listeners.Add(listener);
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (_listeners.Contains(listener))
                {
                    listener.OnLocationChanged(GetLastKnownLocation(provider));
                }
            });
        }

        public void RemoveUpdates(ILocationListener listener) => _listeners.Remove(listener);

        public Location GetLastKnownLocation(string provider)
        {
            var position = PhoneState.Position;
            return new Location(provider) { Latitude = position.Latitude, Longitude = position.Longitude };
        }
    }
}
