// Stands in for Google Play services' CameraUpdate (not served here): where to move the camera.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }

        internal float Zoom { get; }
    }
}
