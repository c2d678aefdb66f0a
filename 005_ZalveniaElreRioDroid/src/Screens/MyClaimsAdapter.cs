/*
 * Adapts grouped claims for the user's claim list. Each group in Data becomes a
 * MyClaimHeaderViewHolder row followed by MyClaimViewHolder rows for its Items. Section positions
 * index groups, and IndexPath picks a claim within a group. Both holder kinds receive the
 * adapter's Navigator.
 */
using System.Linq;
using Android.Content;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Droid.Views;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyClaimsAdapter : BaseSubHeaderRecyclerViewAdapter<Claim>
    {
        public override bool GroupEnabled => true;

        public MyClaimsAdapter(INavigator navigator, Context ctx) : base(ctx)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // For example, Section 0, Row 3 binds the fourth claim of the first group. A null
            // group or null Items passes null to the holder, and an out-of-range index makes
            // ElementAt throw.
            var group = Data.ElementAt(position.Section);
            var item = group?.Items?.ElementAt(position.Row);
            // Any other holder type is skipped.
            if (holder is MyClaimViewHolder itemHolder)
            {
                itemHolder.UpdateData(item);
            }
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            // The view is not attached to the parent here, because RecyclerView adds it itself.
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.item_my_claim, parent, false);
            var holder = new MyClaimViewHolder(itemView) { Navigator = Navigator };
            return holder;
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast yields null for any holder that is not a MyClaimHeaderViewHolder, and
            // UpdateData is then called on it.
            var itemHolder = holder as MyClaimHeaderViewHolder;

            // Position is a group index, so 1 binds the header of the second group.
            var item = Data.ElementAt(position);
            itemHolder.UpdateData(item);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            // Headers reuse the agent claim header layout, whose view IDs MyClaimHeaderViewHolder
            // looks up.
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.item_agent_claim_header, parent, false);
            var holder = new MyClaimHeaderViewHolder(itemView) { Navigator = Navigator };
            return holder;
        }
    }
}
