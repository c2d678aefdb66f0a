// Stands in for android.graphics.Rect: an integer rectangle.
namespace Android.Graphics
{
    /// <summary>
    /// Equality here is by reference; Android's Rect compares its four edges.
    /// </summary>
    public sealed class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public int CenterX() => (Left + Right) >> 1;

        public int CenterY() => (Top + Bottom) >> 1;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }
}
