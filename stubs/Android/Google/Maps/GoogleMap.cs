// Stands in for Google Play services' GoogleMap (not served here): the map as data, its camera,
// markers and listeners; nothing is drawn, and the stand-in device taps no marker.
using System.Collections.Generic;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class GoogleMap : Java.Lang.Object
    {
        private readonly List<Marker> _markers = new List<Marker>();

        internal GoogleMap()
        {
        }

        public UiSettings UiSettings { get; } = new UiSettings();

        /// <summary>
        /// Stored as given; Google Maps throws a SecurityException when location permission has not
        /// been granted.
        /// </summary>
        public bool MyLocationEnabled { get; set; }

        public LatLng CameraTarget { get; private set; }

        public float CameraZoom { get; private set; }

        public IReadOnlyList<Marker> Markers => _markers;

        public IOnMarkerClickListener MarkerClickListener { get; private set; }

        public IOnMapClickListener MapClickListener { get; private set; }

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => MarkerClickListener = listener;

        public void SetOnMapClickListener(IOnMapClickListener listener) => MapClickListener = listener;

        public void MoveCamera(CameraUpdate update)
        {
            CameraTarget = update.Target;
            // Zoom is kept as given, while Google Maps clamps it to the map's zoom range.
            CameraZoom = update.Zoom;
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            _markers.Add(marker);
            return marker;
        }

        public void Clear() => _markers.Clear();

        internal void Remove(Marker marker) => _markers.Remove(marker);

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnMapClickListener
        {
            void OnMapClick(LatLng point);
        }
    }
}
