// Stands in for Android's menu item (MenuItemImpl): keeps its id, order, title, icon, action view
// and click listener.
namespace Android.Views
{
    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        private IMenuItemOnMenuItemClickListener _listener;

        public MenuItem(Menu menu, int itemId, int order, string title)
        {
            Menu = menu;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public Menu Menu { get; }

        public int ItemId { get; }

        public int Order { get; }

        public string Title { get; }

        public int Icon { get; private set; }

        public ShowAsAction ShowAsAction { get; private set; }

        public View ActionView { get; set; }

        public void SetShowAsActionFlags(ShowAsAction actionEnum) => ShowAsAction = actionEnum;

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = iconRes;
            return this;
        }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            _listener = menuItemClickListener;
            return this;
        }

        /// <summary>
        /// A tap on the item: its own listener, which consumes it when it returns true.
        /// </summary>
        public bool Invoke() => _listener?.OnMenuItemClick(this) ?? false;
    }
}
