// Stands in for android.graphics.Outline: the shape a view's outline provider sets.
namespace Android.Graphics
{
    public sealed class Outline : Java.Lang.Object
    {
        public Rect Bounds { get; private set; }

        public float Radius { get; private set; }

        public void SetRoundRect(int left, int top, int right, int bottom, float radius)
        {
            Bounds = new Rect(left, top, right, bottom);
            Radius = radius;
        }

        public void SetRoundRect(Rect rect, float radius) => SetRoundRect(rect.Left, rect.Top, rect.Right, rect.Bottom, radius);

        public void SetOval(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
            // A non-square oval is kept as a round rect here, not as Android's true oval.
            Radius = System.Math.Min(right - left, bottom - top) / 2f;
        }
    }
}
