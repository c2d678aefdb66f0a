/*
 * Header entry of a menu list that holds display text and reports type code 0. OnClick and
 * DecorateViewHolder stay null until a caller assigns them.
 */
using System;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem
{
    internal class MenuHeaderItem : IMenuItemsType
    {
        public const int Type = 0;
        public string HeaderText { get; set; }
        public Action OnClick { get; set; }
        public Action<RecyclerView.ViewHolder, IMenuItemsType> DecorateViewHolder { get; set; }

        public int GetMenuItemsType()
        {
            return Type;
        }

        public MenuHeaderItem(string _headerText)
        {
            HeaderText = _headerText;
        }
    }
}
