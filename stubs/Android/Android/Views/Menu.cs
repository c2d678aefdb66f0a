// Stands in for Mono.Android's Android.Views.Menu (android.view.Menu's constants), and the menu
// itself: items kept in their order.
using System.Collections.Generic;
using System.Linq;

namespace Android.Views
{
    public class Menu : Java.Lang.Object, IMenu
    {
        public const int None = 0;

        private readonly List<MenuItem> _items = new List<MenuItem>();

        internal Menu(Android.Content.Context context)
        {
            Context = context;
        }

        internal Android.Content.Context Context { get; }

        internal IReadOnlyList<MenuItem> Items => _items;

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(this, itemId, order, title);
            _items.Insert(_items.Count(i => i.Order <= order), item);
            return item;
        }

        /// <summary>
        /// Removes every item with this id; Android's menu removes only the first.
        /// </summary>
        public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);
    }
}
