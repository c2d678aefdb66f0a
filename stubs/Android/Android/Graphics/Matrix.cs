// Stands in for android.graphics.Matrix, a 3x3 transform (SkiaSharp's SKMatrix).
using SkiaSharp;

namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Value { get; private set; } = SKMatrix.Identity;

        public void SetRotate(float degrees) => Value = SKMatrix.CreateRotationDegrees(degrees);

        public void SetScale(float sx, float sy) => Value = SKMatrix.CreateScale(sx, sy);

        public bool PostRotate(float degrees)
        {
            Value = Value.PostConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }

        public bool PostScale(float sx, float sy)
        {
            Value = Value.PostConcat(SKMatrix.CreateScale(sx, sy));
            return true;
        }
    }
}
