/*
 * Builds a centred vertical cell in code with a 48 dp square image over a title. SetData fills the
 * cell from a GridItem and keeps the item, so a tap on the cell, read at tap time, runs that
 * item's OnClick.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// A grid cell: an icon over a title. The icon comes from IconUrl when there is one, else from
    /// the drawable named by Icon. A tap runs the item's OnClick.
    /// </summary>
    public class ItemView : LinearLayout
    {
        private ImageViewAsync _iconImageView;
        private AppCompatTextView _titleTextView;
        private GridItem _item;

        public ItemView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            SetGravity(GravityFlags.Center);
            // Converts 48 dp to pixels for this screen's density and uses the result as both the
            // width and the height of the icon.
            var iconSize = (int)UnitConverter.ConvertDpToPx(context, 48);
            _iconImageView = new ImageViewAsync(context);
            _titleTextView = new AppCompatTextView(context) { Gravity = GravityFlags.Center };
            AddView(_iconImageView, new LayoutParams(iconSize, iconSize));
            AddView(_titleTextView);
            Click += (sender, e) => _item?.OnClick?.Invoke();
        }

        public void SetData(GridItem item)
        {
            _item = item;
            _titleTextView.Text = item.Title;
            // A URL takes priority over a drawable name. When both are empty, the image view keeps
            // whatever it showed before.
            if (!string.IsNullOrEmpty(item.IconUrl))
            {
                ImageService.Instance.LoadUrl(item.IconUrl).Into(_iconImageView);
            }
            else if (!string.IsNullOrEmpty(item.Icon))
            {
                // Looks up the drawable by name in this app's package at run time.
                _iconImageView.SetImageResource(Resources.GetIdentifier(item.Icon, "drawable", Context.PackageName));
            }

            if (item.HasColor)
            {
                // Tints the icon with the configured main colour, which is parsed from its hex
                // string.
                _iconImageView.SetColorFilter(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            }
        }
    }
}
