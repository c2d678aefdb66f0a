// Stands in for android.graphics.Path, handed on to SkiaSharp's SKPath.
using SkiaSharp;

namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        internal SKPath Value { get; } = new SKPath();

        public void MoveTo(float x, float y) => Value.MoveTo(x, y);

        public void LineTo(float x, float y) => Value.LineTo(x, y);

        public void RLineTo(float dx, float dy) => Value.RLineTo(dx, dy);

        public void Close() => Value.Close();

        public void Reset() => Value.Reset();
    }
}
