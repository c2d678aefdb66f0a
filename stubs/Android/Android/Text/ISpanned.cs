// Stands in for android.text.Spanned: text with markup objects over ranges.
namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
        int GetSpanStart(Java.Lang.Object tag);

        int GetSpanEnd(Java.Lang.Object tag);
    }
}
