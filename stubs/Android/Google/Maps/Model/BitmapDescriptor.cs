// Stands in for Google Play services' BitmapDescriptor (not served here): a marker's image.
namespace Android.Gms.Maps.Model
{
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Android.Graphics.Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Android.Graphics.Bitmap Bitmap { get; }
    }
}
