/*
 * Header for product categories: a back item on the left, and a title plus a search view in the
 * content area. The search view's events are passed straight on through OnSearchButtonClicked and
 * OnValueChanged, so screens subscribe to the header instead of the inner view. Everything is
 * wired once in the constructor.
 */
namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    using System;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using Zalvenia.ElreRio.Core.Resources;
    using Android.Support.V7.Widget;
    using System.Collections.Generic;
    using SearchView = Zalvenia.ElreRio.Droid.Views.SearchView;

    public class ProductCategoriesHeader : HomeHeader
    {
        /// <summary>
        /// A plain field, not an event, so assigning it replaces any earlier handler. It fires for
        /// each change the search view reports.
        /// </summary>
        public EventHandler OnValueChanged;
        public event EventHandler OnBackButtonClicked;
        public event EventHandler<string> OnSearchButtonClicked;

        public override int ContentResourceId
        {
            get
            {
                return Resource.Layout.header_product_categories;
            }
        }

        private AppCompatTextView _tvTitle;
        private SearchView _searchView;

        public ProductCategoriesHeader(Context context) : base(context)
        {
            Initialize();
        }

        public override ContentWidthType ContentWidthType => ContentWidthType.MatchParent;

        private void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(context: Context, imageResourceId: Resource.Drawable.ic_back3, onClicked: () =>
             {
                 // Xử lý sự kiện khi ấn vào nút back
                 if (OnBackButtonClicked != null)
                 {
                     {
                         OnBackButtonClicked(this, null);
                     }
                 }
             });

            var leftItems = new List<ZalveniaHeaderItem>
            {
                btnBack
            };

            SetLeftItems(leftItems);

            _tvTitle = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvTitle);
            _tvTitle.SetTypeface(FontCache.GetFont(name: "Fonts/OpenSans-Light.ttf", context: Context), TypefaceStyle.Normal);

            _searchView = ContentView.FindViewById<SearchView>(Resource.Id.searchView);
            // The sender passed on is the search view's own sender, not this header, and the
            // string argument is forwarded unchanged.
            _searchView.OnSearchButtonClicked += (sender, e) =>
            {
                OnSearchButtonClicked?.Invoke(sender, e);
            };

            _searchView.OnValueChanged += delegate (object sender, EventArgs e)
            {
                OnValueChanged?.Invoke(sender, e);
            };

            _searchView.HintText = AppResources.SearchProduct;
        }
    }
}
