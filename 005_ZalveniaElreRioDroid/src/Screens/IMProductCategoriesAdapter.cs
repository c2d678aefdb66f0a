/*
 * Recycler adapter for IM product categories. Each row is inflated from the IM layout into an
 * IMProductCategoriesViewHolder that carries the adapter's navigator, and binding passes the item
 * at that position to the holder.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IMProductCategoriesAdapter : ProductCategoriesAdapter<IMProductCategory>
    {
        public IMProductCategoriesAdapter(INavigator navigator) : base(navigator)
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // ElementAt walks the sequence from the start unless Items is an IList, so for other
            // sequences the binding cost grows with position.
            var item = Items.ElementAt(position);
            // The cast relies on every holder coming from OnCreateViewHolder below.
            var viewHolder = holder as IMProductCategoriesViewHolder;

            viewHolder.UpdateData(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // With attachToRoot false, RecyclerView attaches the row itself.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.view_item_im_product_category, parent, false);
            var viewHolder = new IMProductCategoriesViewHolder(itemView) { Navigator = _navigator };
            return viewHolder;
        }
    }
}
