/*
 * Contract for a menu list entry: a click action, a view holder decorator and an integer type
 * code.
 */
using System;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Implementations.MenuItem
{
    interface IMenuItemsType
    {
        Action OnClick { get; set; }
        Action<RecyclerView.ViewHolder, IMenuItemsType> DecorateViewHolder { get; set; }
        int GetMenuItemsType();
    }
}
