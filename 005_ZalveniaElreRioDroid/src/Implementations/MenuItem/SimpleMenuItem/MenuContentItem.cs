/*
 * Menu list entry for a clickable content row: a title, a click action and an optional view-holder
 * decorator, reporting view type 1 so an adapter can tell it from other IMenuItemsType entries.
 */
using System;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem
{
    internal class MenuContentItem : IMenuItemsType
    {
        public const int Type = 1;

        public string Title { get; set; }

        public Action OnClick { get; set; }

        public Action<RecyclerView.ViewHolder, IMenuItemsType> DecorateViewHolder { get; set; }

        public int GetMenuItemsType() => Type;

        public MenuContentItem(string _title)
        {
            Title = _title;
        }
    }
}
