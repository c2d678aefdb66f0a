// Stands in for android.view.MenuItem.OnMenuItemClickListener.
namespace Android.Views
{
    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }
}
