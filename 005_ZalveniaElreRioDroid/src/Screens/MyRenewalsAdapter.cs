/*
 * Feeds the grouped renewals list. Each Data entry is a group section rendered by
 * MyRenewalHeaderViewHolder, and its Items are rows rendered by MyRenewalViewHolder. Both kinds of
 * holder receive the adapter's Navigator when they are created.
 */
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyRenewalsAdapter : BaseSubHeaderRecyclerViewAdapter<Renewal>
    {
        public override bool GroupEnabled => true;

        public MyRenewalsAdapter(INavigator navigator, Context context) : base(context)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // Row indexes into the Items of the group chosen by Section. A group with no Items
            // list yields null, which the row holder handles by leaving its text untouched.
            var data = Data.ElementAt(position.Section).Items?.ElementAt(position.Row);
            var viewHolder = holder as MyRenewalViewHolder;
            viewHolder.UpdateData(data);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MyRenewalItem, parent, false);

            return new MyRenewalViewHolder(view)
            {
                Navigator = Navigator
            };
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as MyRenewalHeaderViewHolder;
            // The header receives the whole group, because it needs both the group title and every
            // item to find the latest modification.
            viewHolder.UpdateData(Data.ElementAt(position));
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MyRenewalHeaderItem, parent, false);

            return new MyRenewalHeaderViewHolder(view)
            {
                Navigator = Navigator
            };
        }
    }
}
