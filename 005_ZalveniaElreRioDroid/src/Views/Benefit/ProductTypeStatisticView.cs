/*
 * Horizontal row built in code: the product type name fills the free width and the count sits at
 * the right. Setters write straight to the two text views. ActiveColor and InactiveColor are only
 * stored here; the count's colour changes only through TotalCountTextColor.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    /// <summary>
    /// One product type of a category with the number of the customer's policies of that type.
    /// ActiveColor and InactiveColor are the colours the screen picks the count's colour from.
    /// </summary>
    public class ProductTypeStatisticView : LinearLayout
    {
        private AppCompatTextView _productTypeTextView;
        private AppCompatTextView _totalCountTextView;
        /// <summary>
        /// Holds the number so the getter returns it without parsing the label text.
        /// </summary>
        private int _totalCount;

        public Color ActiveColor { get; set; }

        public Color InactiveColor { get; set; }

        public string ProductType
        {
            get => _productTypeTextView.Text;
            set => _productTypeTextView.Text = value;
        }

        /// <summary>
        /// Write-only; the colour goes straight to the name's text view.
        /// </summary>
        public Color ProductTypeTextColor
        {
            set => _productTypeTextView.SetTextColor(value);
        }

        public int TotalCount
        {
            get => _totalCount;
            set
            {
                _totalCount = value;
                // Shown as the plain integer string, so 12 reads "12".
                _totalCountTextView.Text = value.ToString();
            }
        }

        public Color TotalCountTextColor
        {
            set => _totalCountTextView.SetTextColor(value);
        }

        public ProductTypeStatisticView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ProductTypeStatisticView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Horizontal;
            _productTypeTextView = new AppCompatTextView(context);
            _totalCountTextView = new AppCompatTextView(context);
            // Width 0 with weight 1 on the name pushes the count to the right edge.
            AddView(_productTypeTextView, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            AddView(_totalCountTextView);
        }
    }
}
