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

        /// <summary>
        /// Null when the bytes are not an image.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bitmap = data == null ? null : SKBitmap.Decode(new System.ReadOnlySpan<byte>(data, offset, length));
            return bitmap == null ? null : new Bitmap(bitmap);
        }

        public static System.Threading.Tasks.Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length) => System.Threading.Tasks.Task.Run(() => DecodeByteArray(data, offset, length));

        public static Bitmap DecodeStream(System.IO.Stream stream)
        {
            var bitmap = stream == null ? null : SKBitmap.Decode(stream);
            return bitmap == null ? null : new Bitmap(bitmap);
        }

        /// <summary>
        /// An image file among the app's drawables; null for any other kind (an XML drawable).
        /// </summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            var (type, name) = Android.Content.Res.ResourceStore.Entry(id);
            using (var stream = Android.Content.Res.ResourceStore.Open(type, name))
            {
                return DecodeStream(stream);
            }
        }

        public class Options : Java.Lang.Object
        {
            public Bitmap.Config InPreferredConfig { get; set; }

            public int InSampleSize { get; set; }
        }
    }
}
