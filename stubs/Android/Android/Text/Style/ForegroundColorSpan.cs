// Stands in for android.text.style.ForegroundColorSpan: a text colour over a range.
namespace Android.Text.Style
{
    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(int color)
        {
            ForegroundColor = color;
        }

        public int ForegroundColor { get; }

        public override void UpdateDrawState(TextPaint tp) => tp.Color = new Android.Graphics.Color(ForegroundColor);
    }
}
