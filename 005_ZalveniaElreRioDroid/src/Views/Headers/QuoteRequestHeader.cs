/*
 * Builds a form-style header for a quote request, with a localized title and a product name label,
 * both set in the light font during construction.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class QuoteRequestHeader : FormHeader
    {
        #region Fields

        private AppCompatTextView _titleTextView;
        private AppCompatTextView _productNameTextView;

        #endregion

        #region Properties

        public override int ContentResourceId => Resource.Layout._quote_request_header;

        /// <summary>
        /// Public so callers can reach the title view. Like ProductNameTextView, it is looked up by
        /// id on first use and cached once found.
        /// </summary>
        public AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView));

        AppCompatTextView ProductNameTextView => _productNameTextView ?? (_productNameTextView = FindViewById<AppCompatTextView>(Resource.Id.productNameTextView));

        /// <summary>
        /// Reads and writes the product label text. The title text is fixed to RequestAQuoteTitle
        /// in Initialize.
        /// </summary>
        public string ProductName
        {
            get => ProductNameTextView.Text;
            set => ProductNameTextView.Text = value;
        }

        #endregion

        #region Constructor

        public QuoteRequestHeader(Context context) : base(context) => Initialize();

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // One typeface instance is shared by both labels.
            var typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");
            TitleTextView.Typeface = typeface;
            TitleTextView.Text = AppResources.RequestAQuoteTitle;
            ProductNameTextView.Typeface = typeface;
        }

        #endregion
    }
}
