// Stands in for android.location.LocationListener.
namespace Android.Locations
{
    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras);
    }
}
