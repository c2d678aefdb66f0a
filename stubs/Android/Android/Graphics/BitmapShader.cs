// Stands in for android.graphics.BitmapShader: fills with a bitmap, handed on to SkiaSharp.
using SkiaSharp;

namespace Android.Graphics
{
    public class BitmapShader : Shader
    {
        private readonly Bitmap _bitmap;
        private readonly TileMode _tileX;
        private readonly TileMode _tileY;

        public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY)
        {
            _bitmap = bitmap;
            _tileX = tileX;
            _tileY = tileY;
        }

        internal override SKShader ToSkia() => SKShader.CreateBitmap(_bitmap.Pixels, (SKShaderTileMode)_tileX, (SKShaderTileMode)_tileY, LocalMatrix.Value);
    }
}
