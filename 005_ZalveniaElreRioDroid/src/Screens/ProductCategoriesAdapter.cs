/*
 * A RecyclerView adapter for product categories. The non-generic class fixes the model as
 * ProductCategory. Each row inflates the search item layout, and its view holder gets the
 * navigator and the IsSearch mode. Rows read their data from Items by position.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProductCategoriesAdapter : ProductCategoriesAdapter<ProductCategory>
    {
        public ProductCategoriesAdapter(INavigator navigator) : base(navigator)
        {
        }
    }

    public abstract class ProductCategoriesAdapter<TModel> : RecyclerView.Adapter where TModel : ProductCategory
    {
        protected INavigator _navigator;

        /// <summary>
        /// Any sequence is accepted, but each bind walks it with ElementAt, so a list is the
        /// cheaper choice.
        /// </summary>
        public IEnumerable<TModel> Items { get; set; }

        public bool IsSearch { get; set; }

        protected ProductCategoriesAdapter(INavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// A null Items counts as zero rows.
        /// </summary>
        public override int ItemCount => Items?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as ProductCategoriesViewHolder;
            var item = Items.ElementAt(position);
            viewHolder.UpdateData(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.product_category_search_item, parent, false);

                var holder = new ProductCategoriesViewHolder(view) { Navigator = _navigator };
                // IsSearch is read only when a holder is created, so changing it later does not
                // affect holders that already exist.
                holder.ShowSearchList(IsSearch);

                return holder;
        }
    }

}
