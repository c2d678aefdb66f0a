// Stands in for android.media.ExifInterface: the orientation tag of an image file, read by
// SkiaSharp's codec.
using SkiaSharp;

namespace Android.Media
{
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        private readonly int _orientation;

        public ExifInterface(string filename)
        {
            if (!System.IO.File.Exists(filename))
            {
                throw new Java.IO.FileNotFoundException(filename);
            }

            using (var codec = SKCodec.Create(filename))
            {
                // An image without an orientation tag still gives 1 here (Skia's top-left origin),
                // where Android returns defaultValue.
                _orientation = codec == null ? 0 : (int)codec.EncodedOrigin;
            }
        }

        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation && _orientation > 0 ? _orientation : defaultValue;
    }
}
