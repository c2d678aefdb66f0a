// Stands in for android.text.SpannableStringBuilder: a spannable text that can be appended to.
namespace Android.Text
{
    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder() : base(string.Empty)
        {
        }

        public SpannableStringBuilder(string text) : base(text)
        {
        }

        public SpannableStringBuilder Append(string text)
        {
            Text += text;
            return this;
        }

        public SpannableStringBuilder Append(Java.Lang.ICharSequence text) => Append(text?.ToString());
    }
}
