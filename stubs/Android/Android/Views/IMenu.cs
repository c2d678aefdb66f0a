// Stands in for android.view.Menu (the interface).
namespace Android.Views
{
    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);

        void RemoveItem(int id);
    }
}
