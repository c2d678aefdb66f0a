// Stands in for android.text.Spannable: a Spanned whose markup can be set.
namespace Android.Text
{
    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }
}
