// Stands in for android.text.Editable: text that can be changed in place.
namespace Android.Text
{
    public interface IEditable : ISpannable
    {
    }
}
