// Stands in for android.text.style.URLSpan: a link over a range.
namespace Android.Text.Style
{
    public class URLSpan : CharacterStyle
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        public override void UpdateDrawState(TextPaint tp) => tp.Flags |= Android.Graphics.PaintFlags.UnderlineText;
    }
}
