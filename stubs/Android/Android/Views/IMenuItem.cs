// Stands in for android.view.MenuItem (the interface).
namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }

        int Order { get; }

        string Title { get; }

        View ActionView { get; }

        void SetShowAsActionFlags(ShowAsAction actionEnum);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }
}
