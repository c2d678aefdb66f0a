// Stands in for the support library's MenuItemCompat.
using Android.Views;

namespace Android.Support.V4.View
{
    public class MenuItemCompat : Java.Lang.Object
    {
        /// <summary>
        /// Inflates the layout as the item's action view.
        /// </summary>
        public static IMenuItem SetActionView(IMenuItem item, int resId)
        {
            var menuItem = (MenuItem)item;
            menuItem.ActionView = LayoutInflater.From(menuItem.Menu.Context).Inflate(resId, null, false);
            return item;
        }
    }
}
