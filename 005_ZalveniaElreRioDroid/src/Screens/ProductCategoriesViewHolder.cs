/*
 * Binds a product category row. The abstract generic holder finds its views once in the
 * constructor and routes item taps to the row view model's navigation command. On each bind it
 * gives the category to the view model, fills the texts and starts loading the icon in the
 * background. ShowSearchList switches between the name-and-description pair and the single search
 * text. The non-generic subclass fixes the types to ProductCategory and
 * ProductCategoriesItemViewModel.
 */
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using System.Threading.Tasks;
using Android.Support.V7.Widget;


namespace Zalvenia.ElreRio.Droid.Screens
{
    public class
        ProductCategoriesViewHolder : ProductCategoriesViewHolder<ProductCategory, ProductCategoriesItemViewModel>
    {
        public ProductCategoriesViewHolder(View view) : base(view)
        {
        }
    }

    public abstract class ProductCategoriesViewHolder<TModel, TViewModel> : BaseViewHolder<TModel, TViewModel> where TModel : ProductCategory
                                                                                                               where TViewModel : ProductCategoriesItemViewModel, new()
    {
        RelativeLayout _productItemImageContainer;
        ImageViewAsync _imgProduct;
        AppCompatTextView _tvProduct;
        AppCompatTextView _tvDescription;
        AppCompatTextView _tvProductNameSearch;

        protected ProductCategoriesViewHolder(View view) : base(view)
        {
            InitViews(view);
            InitEvents();
        }

        public override void UpdateData(TModel model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                // The view model receives the category before any tap can run
                // NavigateToProductCommand on it.
                ViewModel.ProductCategory = model;
                _tvProduct.Text = model.Name;
                _tvDescription.Text = model.ShortDescription;
                // In search mode the visible text is the short description, not the name.
                _tvProductNameSearch.Text = model.ShortDescription;
                // Task.Run starts the icon load off the UI thread without awaiting it, so the bind
                // returns at once.
                Task.Run(() => LoadLogo(model.IconURL));
            }
        }

        public void ShowSearchList(bool isSearch)
        {
            _tvProduct.Visibility = isSearch ? ViewStates.Gone : ViewStates.Visible;
            _tvDescription.Visibility = isSearch ? ViewStates.Gone : ViewStates.Visible;
            _tvProductNameSearch.Visibility = !isSearch ? ViewStates.Gone : ViewStates.Visible;
        }

        async Task LoadLogo(string iconURL)
        {
            // A null or empty URL skips loading, and the image view keeps its current content.
            if (!string.IsNullOrEmpty(iconURL))
            {
                await ImageService.Instance.LoadUrl(iconURL).IntoAsync(_imgProduct);
            }
        }

        void InitViews(View view)
        {
            _tvProduct = view.FindViewById<AppCompatTextView>(Resource.Id.textView_product);
            _tvProductNameSearch = view.FindViewById<AppCompatTextView>(Resource.Id.textView_product_name_search);
            _tvDescription = view.FindViewById<AppCompatTextView>(Resource.Id.textView_product_description);
            _imgProduct = view.FindViewById<ImageViewAsync>(Resource.Id.image_product);
            _productItemImageContainer = view.FindViewById<RelativeLayout>(Resource.Id.container_product_item_image);
        }

        void InitEvents()
        {
            ItemView.Click += OnItemViewClick;
        }

        /// <summary>
        /// Virtual so subclasses can change what a tap does. The null-conditional call ignores taps
        /// before a view model exists.
        /// </summary>
        protected virtual void OnItemViewClick(object sender, System.EventArgs e)
        {
            ViewModel?.NavigateToProductCommand.Execute(null);
        }
    }
}
