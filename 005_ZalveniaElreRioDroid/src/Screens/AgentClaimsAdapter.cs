/*
 * Feeds grouped claims into a RecyclerView, with one header row per group and one row per claim.
 * Data is a sequence of groups: headers are bound by group index, and claim rows by section and
 * row within a group's Items. Every holder this adapter creates gets the adapter's Navigator.
 */
using System.Linq;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentClaimsAdapter : BaseSubHeaderRecyclerViewAdapter<Claim>
    {
        /// <summary>
        /// Reports true to the base adapter's GroupEnabled check.
        /// </summary>
        public override bool GroupEnabled => true;

        public AgentClaimsAdapter(INavigator navigator, Android.Content.Context ctx) : base(ctx)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // For example, IndexPath Section 1, Row 2 binds the third claim of the second group. A
            // null group or null Items yields a null item, while an index past the end makes
            // ElementAt throw.
            var group = Data.ElementAt(position.Section);
            var item = group?.Items?.ElementAt(position.Row);
            // Holders of any other type are left unbound.
            if (holder is AgentClaimViewHolder itemHolder)
            {
                itemHolder.UpdateData(item);
            }
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            // With attachToRoot set to false, the parent's layout parameters apply but
            // RecyclerView adds the view itself.
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.item_agent_claim, parent, false);
            var holder = new AgentClaimViewHolder(itemView) { Navigator = Navigator };
            return holder;
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as AgentClaimHeaderViewHolder;

            // Here position indexes the groups directly, so 0 binds the header for the first
            // group.
            var item = Data.ElementAt(position);
            itemHolder.UpdateData(item);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.item_agent_claim_header, parent, false);
            // The header holder receives the same Navigator as the claim rows.
            var holder = new AgentClaimHeaderViewHolder(itemView) { Navigator = Navigator };
            return holder;
        }
    }
}
