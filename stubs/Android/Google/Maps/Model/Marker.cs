// Stands in for Google Play services' Marker (not served here): a marker on a map, with its tag.
namespace Android.Gms.Maps.Model
{
    public sealed class Marker : Java.Lang.Object
    {
        private readonly GoogleMap _map;

        internal Marker(GoogleMap map, MarkerOptions options)
        {
            _map = map;
            Position = options.Position;
            Icon = options.Icon;
        }

        public LatLng Position { get; set; }

        public BitmapDescriptor Icon { get; }

        public Java.Lang.Object Tag { get; set; }

        public bool IsInfoWindowShown { get; private set; }

        public void ShowInfoWindow() => IsInfoWindowShown = true;

        public void HideInfoWindow() => IsInfoWindowShown = false;

        public void Remove() => _map.Remove(this);
    }
}
