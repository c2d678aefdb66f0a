// Stands in for Google Play services' BitmapDescriptorFactory (not served here).
namespace Android.Gms.Maps.Model
{
    public sealed class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromBitmap(Android.Graphics.Bitmap image) => new BitmapDescriptor(image);
    }
}
