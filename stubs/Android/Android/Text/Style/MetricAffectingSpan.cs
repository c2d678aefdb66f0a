// Stands in for android.text.style.MetricAffectingSpan: a span that also changes text metrics.
namespace Android.Text.Style
{
    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint textPaint);
    }
}
