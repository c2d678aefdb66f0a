// Stands in for android.graphics.Shader: what a paint fills with, in its local matrix.
namespace Android.Graphics
{
    public abstract class Shader : Java.Lang.Object
    {
        internal Matrix LocalMatrix { get; private set; } = new Matrix();

        public void SetLocalMatrix(Matrix localM)
        {
            LocalMatrix = new Matrix();
            LocalMatrix.Set(localM);
        }

        internal abstract SkiaSharp.SKShader ToSkia();

        public enum TileMode
        {
            Clamp,
            Repeat,
            Mirror
        }
    }
}
