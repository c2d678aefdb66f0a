// Stands in for android.text.style.CharacterStyle: a span that changes how characters draw.
namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }
}
