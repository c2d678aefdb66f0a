// Stands in for android.view.ViewParent.
namespace Android.Views
{
    public interface IViewParent
    {
    }
}
