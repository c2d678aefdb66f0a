// Stands in for android.graphics.Paint: colour, style, shader and text settings of a draw call,
// handed on to SkiaSharp's SKPaint when a Canvas draws.
using SkiaSharp;

namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }

        public Color Color { get; set; } = Color.Black;

        public int Alpha
        {
            get => Color.A;
            set => Color = Color.Argb(value, Color.R, Color.G, Color.B);
        }

        public bool AntiAlias
        {
            get => Flags.HasFlag(PaintFlags.AntiAlias);
            set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
        }

        public bool FilterBitmap
        {
            get => Flags.HasFlag(PaintFlags.FilterBitmap);
            set => Flags = value ? Flags | PaintFlags.FilterBitmap : Flags & ~PaintFlags.FilterBitmap;
        }

        public bool Dither
        {
            get => Flags.HasFlag(PaintFlags.Dither);
            set => Flags = value ? Flags | PaintFlags.Dither : Flags & ~PaintFlags.Dither;
        }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12;

        public Typeface Typeface { get; private set; }

        public Shader Shader { get; private set; }

        public Style PaintStyle { get; private set; } = Style.Fill;

        public void SetStyle(Style style) => PaintStyle = style;

        public Shader SetShader(Shader shader) => Shader = shader;

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;

        /// <summary>
        /// FillAndStroke reaches Skia as a fill only, while Android also strokes. Text size,
        /// typeface, dither and bitmap filtering are dropped.
        /// </summary>
        internal SKPaint ToSkia() => new SKPaint
        {
            Color = new SKColor((uint)Color.ToArgb()),
            IsAntialias = AntiAlias,
            IsStroke = PaintStyle == Style.Stroke,
            StrokeWidth = StrokeWidth,
            Shader = Shader?.ToSkia()
        };

        public enum Style
        {
            Fill,
            Stroke,
            FillAndStroke
        }
    }
}
