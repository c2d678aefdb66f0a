// Stands in for android.graphics.RectF: a float rectangle.
namespace Android.Graphics
{
    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Set(left, top, right, bottom);
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public float CenterX() => (Left + Right) / 2;

        public float CenterY() => (Top + Bottom) / 2;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Set(RectF src) => Set(src.Left, src.Top, src.Right, src.Bottom);

        public void Inset(float dx, float dy) => Set(Left + dx, Top + dy, Right - dx, Bottom - dy);

        /// <summary>
        /// The smallest integer rectangle that holds this one.
        /// </summary>
        public void RoundOut(Rect dst) => dst.Set((int)System.Math.Floor(Left), (int)System.Math.Floor(Top), (int)System.Math.Ceiling(Right), (int)System.Math.Ceiling(Bottom));

        /// <summary>
        /// Whole numbers print as "0" rather than Java's "0.0", and the number format follows the
        /// current culture.
        /// </summary>
        public override string ToString() => $"RectF({Left}, {Top}, {Right}, {Bottom})";
    }
}
