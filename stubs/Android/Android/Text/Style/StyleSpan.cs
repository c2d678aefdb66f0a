// Stands in for android.text.style.StyleSpan: bold or italic over a range.
using Android.Graphics;

namespace Android.Text.Style
{
    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public override void UpdateDrawState(TextPaint tp) => UpdateMeasureState(tp);

        /// <summary>
        /// Italic is ignored, unlike Android, which skews the text.
        /// </summary>
        public override void UpdateMeasureState(TextPaint textPaint)
        {
            if (Style.HasFlag(TypefaceStyle.Bold))
            {
                textPaint.Flags |= PaintFlags.FakeBoldText;
            }
        }
    }
}
