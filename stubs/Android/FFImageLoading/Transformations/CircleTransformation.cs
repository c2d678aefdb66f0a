// Stands in for FFImageLoading's CircleTransformation (not served here): the image's centre square
// cut to a circle, with an optional border of the given width and colour.
using Android.Graphics;
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        private readonly double _borderSize;
        private readonly string _borderHexColor;

        public CircleTransformation() : this(0, null)
        {
        }

        public CircleTransformation(double borderSize, string borderHexColor)
        {
            _borderSize = borderSize;
            _borderHexColor = borderHexColor;
        }

        public string Key => "CircleTransformation,borderSize=" + _borderSize + ",borderHexColor=" + _borderHexColor;

        object ITransformation.Transform(object image) => Transform((Bitmap)image);

        public Bitmap Transform(Bitmap source)
        {
            var side = System.Math.Min(source.Width, source.Height);
            var result = Bitmap.CreateBitmap(side, side, Bitmap.Config.Argb8888);
            var canvas = new Canvas(result);
            var matrix = new Matrix();
            matrix.PostTranslate(-(source.Width - side) / 2f, -(source.Height - side) / 2f);
            var shader = new BitmapShader(source, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
            shader.SetLocalMatrix(matrix);
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.SetShader(shader);
            var radius = side / 2f;
            canvas.DrawCircle(radius, radius, radius, paint);
            if (_borderSize > 0 && _borderHexColor != null)
            {
                var border = new Paint(PaintFlags.AntiAlias) { Color = Color.ParseColor(_borderHexColor.StartsWith("#") ? _borderHexColor : "#" + _borderHexColor), StrokeWidth = (float)_borderSize };
                border.SetStyle(Paint.Style.Stroke);
                canvas.DrawCircle(radius, radius, radius - (float)_borderSize / 2, border);
            }

            return result;
        }
    }
}
