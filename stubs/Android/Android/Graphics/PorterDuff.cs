// Stands in for android.graphics.PorterDuff: the blend modes of colour filters.
namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        /// <summary>
        /// Only three of Android's blend modes exist here.
        /// </summary>
        public sealed class Mode : Java.Lang.Object
        {
            private readonly string _name;

            private Mode(string name, SkiaSharp.SKBlendMode blend)
            {
                _name = name;
                Blend = blend;
            }

            public static Mode SrcIn { get; } = new Mode("SRC_IN", SkiaSharp.SKBlendMode.SrcIn);

            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP", SkiaSharp.SKBlendMode.SrcATop);

            public static Mode Multiply { get; } = new Mode("MULTIPLY", SkiaSharp.SKBlendMode.Multiply);

            internal SkiaSharp.SKBlendMode Blend { get; }

            public override string ToString() => _name;
        }
    }
}
