// Stands in for Google Play services' OnMapReadyCallback (not served here).
namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }
}
