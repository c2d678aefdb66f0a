/*
 * Wraps a single view (an image button, a text label, a loaded image or any given view) in a
 * padded, clickable container that headers pass to SetLeftItems and SetRightItems. Each factory
 * builds its inner view and, where it offers one, lets the caller adjust the view through
 * onCreated. It then centres the view with CenterInParent and hands it to AddContentView, which
 * creates the container with 12 dp side padding and the theme's selectable background. In every
 * factory the Click handler sits on the container and calls onClicked only when it is not null.
 */
namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    using System;
    using Android.Content;
    using Android.Graphics;
    using Android.Support.Percent;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using FFImageLoading;
    using FFImageLoading.Transformations;
    using FFImageLoading.Views;
    using Zalvenia.ElreRio.Core.Resources;

    public class ZalveniaHeaderItem : PercentRelativeLayout
    {
        /// <summary>
        /// Protected, so instances come from the static factories here, which add the padding and
        /// background.
        /// </summary>
        protected ZalveniaHeaderItem(Context context) : base(context)
        {
        }

        public static ZalveniaHeaderItem CreateImageButton(Context context, int imageResourceId, Action onClicked = null, Action <AppCompatImageButton> onCreated = null)
        {
            var btn = new AppCompatImageButton(context, null, 2131755437);

            btn.SetImageResource(imageResourceId);
            // Not clickable, so taps fall through to the container. The container's Click handler
            // calls onClicked and its background shows the pressed state.
            btn.Clickable = false;
            // Tinted with the configured ProfileNotificationArrowColor. onCreated runs afterwards,
            // so the caller can override the tint or image.
            btn.SetColorFilter(ColorUtils.FromHex(App.Instance.Configs.ProfileNotificationArrowColor));

            if (onCreated != null)
            {
                onCreated(btn);
            }

            var btnLayoutParams = new PercentRelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            btnLayoutParams.AddRule(LayoutRules.CenterInParent);

            var zalveniaHeaderItem = AddContentView(context, btn, btnLayoutParams);

            zalveniaHeaderItem.Click += (sender, e) =>
            {
                if (onClicked != null)
                {
                    onClicked();
                }
            };

            return zalveniaHeaderItem;
        }

        public static ZalveniaHeaderItem CreateTextButton(Context context, string title, Action onClicked = null, Action<AppCompatTextView> onCreated = null)
        {
            var tvTitleBtn = new AppCompatTextView(context);

            tvTitleBtn.Text = title;
            tvTitleBtn.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: context), TypefaceStyle.Normal);

            // Runs after the text and font are set, so the caller can restyle the label.
            if (onCreated != null)
            {
                onCreated(tvTitleBtn);
            }

            var btnLayoutParams = new PercentRelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            btnLayoutParams.AddRule(LayoutRules.CenterInParent);

            var zalveniaHeaderItem = AddContentView(context, tvTitleBtn, btnLayoutParams);

            zalveniaHeaderItem.Click += (sender, e) =>
            {
                if (onClicked != null)
                {
                    onClicked();
                }
            };

            return zalveniaHeaderItem;
        }

        /// <summary>
        /// onClicked is not optional here, but a null value is still accepted and simply ignored on
        /// tap.
        /// </summary>
        public static ZalveniaHeaderItem Create(Context context, View contentView, Action onClicked)
        {
            var contentLayoutParams = new PercentRelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            contentLayoutParams.AddRule(LayoutRules.CenterInParent);
            var zalveniaHeaderItem = AddContentView(context, contentView, contentLayoutParams);

            zalveniaHeaderItem.Click += (sender, e) =>
            {
                if (onClicked != null)
                {
                    onClicked();
                }
            };

            return zalveniaHeaderItem;
        }

        public static ZalveniaHeaderItem CreateImage(Context context, string url, Action onClicked = null, Action<ImageViewAsync> onCreated = null)
        {
            var imgView = new ImageViewAsync(context);

            // A URL image is downsampled to a 21 dip height and cropped to a circle. A null or
            // empty URL loads the bundled user_default image, also circled but not downsampled.
            if (!string.IsNullOrEmpty(url))
            {
                ImageService.Instance.LoadUrl(url)
                                        .DownSampleInDip(height: 21)
                                        .Transform(new CircleTransformation())
                                        .Into(imgView);
            }
            else
            {
                ImageService.Instance.LoadCompiledResource("user_default")
                                        .Transform(new CircleTransformation())
                                        .Into(imgView);
            }

            if (onCreated != null)
            {
                onCreated(imgView);
            }

            var btnLayoutParams = new PercentRelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            btnLayoutParams.AddRule(LayoutRules.CenterInParent);
            var zalveniaHeaderItem = AddContentView(context, imgView, btnLayoutParams);

            zalveniaHeaderItem.Click += (sender, e) =>
            {
                if (onClicked != null)
                {
                    onClicked();
                }
            };

            return zalveniaHeaderItem;
        }

        // Thêm View vào trong layout, áp dụng khoảng cách giữa các item
        private static ZalveniaHeaderItem AddContentView(Context context, View view, PercentRelativeLayout.LayoutParams layoutParams)
        {
            // Set paddingStart, paddingEnd cho item, khoảng cách giữa hai item bên trái và bên phải của header
            var unitOfPaddingInPixels = (int)UnitConverter.ConvertDpToPx(context, 12);

            var zalveniaHeaderItem = new ZalveniaHeaderItem(context);
            // The 12 dp inset on each side sets the gap between neighbouring items on either side
            // of the header.
            zalveniaHeaderItem.SetPadding(unitOfPaddingInPixels, 0, unitOfPaddingInPixels, 0);

            // Thêm view cho zalveniaHeaderItem
            zalveniaHeaderItem.AddView(view);
            // Set after AddView, replacing the default params AddView assigned, so the centred
            // WrapContent params are the ones the container uses.
            view.LayoutParameters = layoutParams;

            // Tạo background cho ZalveniaHeaderItem
            var outValue = new TypedValue();
            // With resolveRefs true, outValue holds the resolved resource id of the theme's
            // selectableItemBackground, which gives the container the platform's pressed feedback.
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, outValue, true);
            var backgroundResourceId = outValue.ResourceId;
            zalveniaHeaderItem.SetBackgroundResource(backgroundResourceId);

            return zalveniaHeaderItem;
        }
    }
}
