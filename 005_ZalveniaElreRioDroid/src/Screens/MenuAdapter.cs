/*
 * Supplies the rows of a menu list to a RecyclerView, using two kinds of rows: section headers and
 * tappable titles. Each item reports its own view type, which decides which layout is inflated and
 * which holder is built. Binding then copies the item's text into that holder. A title row is
 * styled by the item's own decorator when it has one, or by a default style otherwise. The item
 * sequence is walked again by position on every count, type and bind call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class HeaderViewHolder : RecyclerView.ViewHolder
    {
        private AppCompatTextView _header;

        /// <summary>
        /// Looks up the child view on first access and caches it, so rebinding a recycled holder
        /// does not search the layout again.
        /// </summary>
        public AppCompatTextView Header => _header ?? (_header = ItemView.FindViewById<AppCompatTextView>(Resource.Id.header_text));

        public HeaderViewHolder(View itemView) : base(itemView)
        {
        }
    }

    public class TitleViewHolder : RecyclerView.ViewHolder
    {
        private AppCompatTextView _title;
        private ImageView _img;

        /// <summary>
        /// Replaced on every bind, so a recycled holder always runs the action of the item it
        /// currently shows.
        /// </summary>
        public System.Action OnClick { get; set; }

        public AppCompatTextView Title => _title ?? (_title = ItemView.FindViewById<AppCompatTextView>(Resource.Id.title_text));
        public ImageView ImageArrow => _img ?? (_img = ItemView.FindViewById<ImageView>(Resource.Id.img));
        public TitleViewHolder(View itemView) : base(itemView)
        {
            itemView.Click += (sender, e) => OnClick?.Invoke();
        }
    }

    class MenuAdapter : RecyclerView.Adapter
    {
        public const int TYPE_HEADER = 0;
        public const int TYPE_TITLE = 1;

        IEnumerable<IMenuItemsType> _items;
        public MenuAdapter(IEnumerable<IMenuItemsType> items)
        {
            _items = items;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Only type 0 gets the header layout; any other type value falls through to the title
            // layout.
            if (viewType == TYPE_HEADER)
            {
                View header = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.menu_item_header_level, parent, false);
                HeaderViewHolder headerView = new HeaderViewHolder(header);
                return headerView;
            }

            View menuItemPrimaryLevel = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.menu_item_primary_level, parent, false);
            TitleViewHolder menuHolder = new TitleViewHolder(menuItemPrimaryLevel);

            return menuHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var type = GetItemViewType(position);
            var typeFace = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/Roboto-Regular.ttf");
            // ElementAt and Count re-enumerate the items on each call, so the sequence must yield
            // the same items in the same order every time.
            var item = _items.ElementAt(position);

            if (type == TYPE_HEADER)
            {
                var header = holder as HeaderViewHolder;
                // Header rows must be MenuHeaderItem and title rows MenuContentItem, because the
                // casts below are used without null checks.
                var headerItem = item as MenuHeaderItem;
                header.Header.Text = headerItem.HeaderText;
                // The text is set but the view is made invisible, so the header still takes up its
                // space in the list.
                header.Header.Visibility = ViewStates.Invisible;
            }
            else if (type == TYPE_TITLE)
            {
                var menu = holder as TitleViewHolder;
                var menuItem = item as MenuContentItem;
                menu.Title.Text = menuItem.Title;
                menu.Title.Typeface = typeFace;
                menu.OnClick = menuItem.OnClick;
                // The decorator path does not reset colour, gravity or arrow, so a decorator must
                // set any of these it relies on, since a recycled holder may carry another item's
                // style.
                if (item.DecorateViewHolder != null)
                {
                    item.DecorateViewHolder(menu, item);
                }
                else
                {
                    // Default style: black, left-aligned text with the arrow shown.
                    menu.Title.SetTextColor(Color.Black);
                    menu.Title.Gravity = GravityFlags.Left;
                    menu.ImageArrow.Visibility = ViewStates.Visible;
                }
            }
        }

        private string GetVersionName()
        {
            return Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName;
        }

        public override int GetItemViewType(int position)
        {
            return _items.ElementAt(position).GetMenuItemsType();
        }

        public override int ItemCount => _items.Count();
    }
}
