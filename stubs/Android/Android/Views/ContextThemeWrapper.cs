// Stands in for android.view.ContextThemeWrapper.
namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() : base(null)
        {
        }
    }
}
