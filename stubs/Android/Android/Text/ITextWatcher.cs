// Stands in for android.text.TextWatcher: told before, as and after a text view's text changes.
namespace Android.Text
{
    public interface ITextWatcher
    {
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);

        void AfterTextChanged(IEditable s);
    }
}
