/*
 * Shows one category count beside an icon. The constructors that take a Context inflate a layout
 * into this LinearLayout, which is vertical and centered horizontally. The property setters write
 * their values straight into the inflated text and image views. Those child views are looked up on
 * first access and then cached, so a setter only works once the layout has been inflated. The
 * JNI-handle constructor inflates nothing.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    public class ProductCategoryStatisticItemView : LinearLayout
    {
        private int _totalCount;
        private Color _totalCountTextColor;
        private float _totalCountTextSize;
        private string _iconUrl;
        private AppCompatTextView _totalCountTextView;
        private ImageViewAsync _iconImageView;

        public int TotalCount
        {
            get => _totalCount;
            set
            {
                _totalCount = value;
                TotalCountTextView.Text = value.ToString();
                // A count of zero or below dims the icon to half opacity, and any positive count
                // shows it fully: 0 gives 0.5 and 3 gives 1.
                IconImageView.Alpha = value > 0 ? 1 : 0.5F;
            }
        }

        public Color TotalCountTextColor
        {
            get => _totalCountTextColor;
            set
            {
                _totalCountTextColor = value;
                TotalCountTextView.SetTextColor(value);
            }
        }

        public float TotalCountTextSize
        {
            get => _totalCountTextSize;
            set
            {
                _totalCountTextSize = value;
                // The value is applied in scaled pixels, so it follows the user's font-size
                // setting.
                TotalCountTextView.SetTextSize(ComplexUnitType.Sp, value);
            }
        }

        public string IconUrl
        {
            get => _iconUrl;
            set
            {
                _iconUrl = value;
                // A null or empty URL only updates the stored field and leaves whatever image is
                // already displayed.
                if (!string.IsNullOrEmpty(value))
                {
                    // The image is downsampled to 20 dip wide before it reaches the view; the
                    // height argument is 0.
                    ImageService.Instance.LoadUrl(value).DownSampleInDip(20, 0).Into(IconImageView);
                }
            }

        }

        /// <summary>
        /// The result is cached through null-coalescing assignment. If the lookup yields null, it
        /// is tried again on the next access.
        /// </summary>
        protected AppCompatTextView TotalCountTextView => _totalCountTextView ?? (_totalCountTextView = FindViewById<AppCompatTextView>(Resource.Id.totalCountTextView));

        protected ImageViewAsync IconImageView => _iconImageView ?? (_iconImageView = FindViewById<ImageViewAsync>(Resource.Id.iconImageView));

        public ProductCategoryStatisticItemView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ProductCategoryStatisticItemView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ProductCategoryStatisticItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ProductCategoryStatisticItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Android.Widget.Orientation.Vertical;
            SetGravity(GravityFlags.CenterHorizontal);

            // Passing this view as the root attaches the inflated children to it directly, which
            // is why FindViewById on this view can find them.
            View.Inflate(context, Resource.Layout.item_product_category_statistic, this);
        }
    }
}
