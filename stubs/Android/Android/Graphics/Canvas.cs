// Stands in for android.graphics.Canvas. Nothing is drawn on screen; a canvas over a bitmap
// draws into its pixels through SkiaSharp.
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// DrawColor replaces the pixels; Android blends the colour over them.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        private readonly SKCanvas _canvas;

        public Canvas(Bitmap bitmap)
        {
            if (!bitmap.IsMutable)
            {
                throw new Java.Lang.IllegalStateException("Immutable bitmap passed to Canvas constructor");
            }

            _canvas = new SKCanvas(bitmap.Pixels);
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; }

        public int Height { get; }

        public void DrawRect(RectF rect, Paint paint) => Draw(paint, p => _canvas.DrawRect(ToSkia(rect), p));

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) => Draw(paint, p => _canvas.DrawRoundRect(ToSkia(rect), rx, ry, p));

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => Draw(paint, p => _canvas.DrawCircle(cx, cy, radius, p));

        public void DrawPath(Path path, Paint paint) => Draw(paint, p => _canvas.DrawPath(path.Value, p));

        /// <summary>
        /// SKCanvas.Clear overwrites every pixel, so a translucent colour leaves that colour as it
        /// is. Android's drawColor blends it over the existing pixels in SRC_OVER mode.
        /// </summary>
        public void DrawColor(Color color) => _canvas.Clear(new SKColor((uint)color.ToArgb()));

        /// <summary>
        /// The src part of the bitmap (all of it when null) into dst.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            using (var image = SKImage.FromBitmap(bitmap.Pixels))
            {
                var from = src == null ? SKRect.Create(bitmap.Width, bitmap.Height) : new SKRect(src.Left, src.Top, src.Right, src.Bottom);
                Draw(paint ?? new Paint(), p => _canvas.DrawImage(image, from, ToSkia(dst), p));
            }
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) => DrawBitmap(bitmap, null, new RectF(left, top, left + bitmap.Width, top + bitmap.Height), paint);

        private void Draw(Paint paint, System.Action<SKPaint> draw)
        {
            using (var p = paint.ToSkia())
            {
                draw(p);
            }

            _canvas.Flush();
        }

        private static SKRect ToSkia(RectF r) => new SKRect(r.Left, r.Top, r.Right, r.Bottom);
    }
}
