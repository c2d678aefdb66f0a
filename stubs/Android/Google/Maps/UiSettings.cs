// Stands in for Google Play services' UiSettings (not served here): the map's controls, kept.
namespace Android.Gms.Maps
{
    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings()
        {
        }

        public bool MyLocationButtonEnabled { get; set; } = true;

        public bool AllGesturesEnabled { get; private set; } = true;

        public void SetAllGesturesEnabled(bool enabled) => AllGesturesEnabled = enabled;
    }
}
