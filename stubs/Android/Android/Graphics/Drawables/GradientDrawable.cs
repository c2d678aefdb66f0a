// Stands in for android.graphics.drawable.GradientDrawable: a shape with a fill (a colour or a
// gradient) and a stroke; it keeps them, and draws its fill into a canvas.
namespace Android.Graphics.Drawables
{
    public class GradientDrawable : Drawable
    {
        /// <summary>
        /// Android's empty constructor sets TOP_BOTTOM orientation. Here the orientation stays
        /// null.
        /// </summary>
        public GradientDrawable()
        {
        }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
            GradientOrientation = orientation;
            Colors = colors;
        }

        public Orientation GradientOrientation { get; }

        public int[] Colors { get; private set; }

        public Color? FillColor { get; private set; }

        public ShapeType Shape { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public float CornerRadius { get; private set; }

        public void SetColor(int argb)
        {
            FillColor = new Color(argb);
            Colors = null;
        }

        public void SetColor(Color color) => SetColor(color.ToArgb());

        public void SetColors(int[] colors) => Colors = colors;

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public override void Draw(Canvas canvas)
        {
            // Draw fills with one solid colour only, taking the first gradient colour when no fill
            // is set. It draws no stroke and no gradient. Lines and rings are drawn as rectangles,
            // unlike Android.
            var color = FillColor ?? (Colors?.Length > 0 ? new Color(Colors[0]) : (Color?)null);
            if (color != null)
            {
                var rect = new RectF(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
                var radius = Shape == ShapeType.Oval ? System.Math.Min(rect.Width(), rect.Height()) / 2 : CornerRadius;
                canvas.DrawRoundRect(rect, radius, radius, new Paint { Color = color.Value });
            }
        }

        public sealed class Orientation : Java.Lang.Object
        {
            private readonly string _name;

            private Orientation(string name)
            {
                _name = name;
            }

            public static Orientation TopBottom { get; } = new Orientation("TOP_BOTTOM");

            public static Orientation LeftRight { get; } = new Orientation("LEFT_RIGHT");

            public override string ToString() => _name;
        }
    }
}
