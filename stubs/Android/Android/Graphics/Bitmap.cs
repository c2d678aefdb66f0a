// Stands in for android.graphics.Bitmap, handed on to SkiaSharp (Skia is Android's own graphics
// library): decoded pixels that can be scaled, transformed and compressed.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private SKBitmap _bitmap;

        internal Bitmap(SKBitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public int Width => Pixels.Width;

        public int Height => Pixels.Height;

        public bool IsRecycled => _bitmap == null;

        internal SKBitmap Pixels => _bitmap ?? throw new Java.Lang.IllegalStateException("Can't call on a recycled bitmap");

        public void Recycle()
        {
            _bitmap?.Dispose();
            _bitmap = null;
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var encoding = format == CompressFormat.Png ? SKEncodedImageFormat.Png : format == CompressFormat.Webp ? SKEncodedImageFormat.Webp : SKEncodedImageFormat.Jpeg;
            using (var image = SKImage.FromBitmap(Pixels))
            using (var data = image.Encode(encoding, quality))
            {
                data.SaveTo(stream);
            }

            return true;
        }

        /// <summary>
        /// The source itself when the size is unchanged, as Android does.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (dstWidth <= 0 || dstHeight <= 0)
            {
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            }

            if (src.Width == dstWidth && src.Height == dstHeight)
            {
                return src;
            }

            return new Bitmap(src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default));
        }

        /// <summary>
        /// The part of the source at (x, y, width, height) with the matrix applied; the result is
        /// the size of the transformed part.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bounds = m.Value.MapRect(SKRect.Create(width, height));
            var result = new SKBitmap((int)System.Math.Round(bounds.Width), (int)System.Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(result))
            using (var image = SKImage.FromBitmap(source.Pixels))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(m.Value);
                canvas.DrawImage(image, SKRect.Create(x, y, width, height), SKRect.Create(width, height), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default);
            }

            return new Bitmap(result);
        }

        public enum CompressFormat
        {
            Jpeg,
            Png,
            Webp
        }

        public sealed class Config : Java.Lang.Object
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }
}
