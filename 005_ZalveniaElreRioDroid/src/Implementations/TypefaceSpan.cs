/*
 * Text span that sets a given Typeface object on the paint both when text is measured and when it
 * is drawn, instead of looking up a typeface by family name; the family string is still passed to
 * the base span.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    [Preserve(AllMembers = true)]
    public class TypefaceSpan : Android.Text.Style.TypefaceSpan
    {
        private Typeface _typeface;

        public TypefaceSpan(string family, Typeface typeface) : base(family)
        {
            _typeface = typeface;
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ApplyCustomTypeface(ds, _typeface);
        }

        public override void UpdateMeasureState(TextPaint paint)
        {
            ApplyCustomTypeface(paint, _typeface);
        }

        private void ApplyCustomTypeface(Paint paint, Typeface typeface)
        {
            paint.SetTypeface(typeface);
        }
    }
}
