// Stands in for android.graphics.BitmapFactory, handed on to SkiaSharp's decoders.
using SkiaSharp;

namespace Android.Graphics
{
    public class BitmapFactory : Java.Lang.Object
    {
        /// <summary>
        /// Null when the file is missing or not an image; InSampleSize n decodes at 1/n of the
        /// width and height.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            var bitmap = SKBitmap.Decode(pathName);
            if (bitmap == null)
            {
                return null;
            }

            var sample = System.Math.Max(1, opts?.InSampleSize ?? 1);
            if (sample > 1)
            {
                var scaled = bitmap.Resize(new SKImageInfo(System.Math.Max(1, bitmap.Width / sample), System.Math.Max(1, bitmap.Height / sample)), SKSamplingOptions.Default);
                bitmap.Dispose();
                bitmap = scaled;
            }

            return new Bitmap(bitmap);
        }

        public class Options : Java.Lang.Object
        {
            public Bitmap.Config InPreferredConfig { get; set; }

            public int InSampleSize { get; set; }
        }
    }
}
