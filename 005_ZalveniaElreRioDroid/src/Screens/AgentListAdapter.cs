/*
 * Binds a list of agents to a RecyclerView: each row is inflated from item_list_agent, wrapped in
 * an AgentListViewHolder and filled from the agent at its position.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentListAdapter : RecyclerView.Adapter
    {
        public SmartCollection<Agent> Items { get; set; }

        public override int ItemCount
        {
            get
            {
                // A null Items list counts as empty, so no rows are bound until a list is
                // assigned.
                return Items?.Count ?? 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as AgentListViewHolder;
            // Items is indexed without a null check, which works only because ItemCount is 0 while
            // Items is null.
            var item = Items[position];
            viewHolder.UpdateData(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_list_agent, parent, false);
            var viewHolder = new AgentListViewHolder(view, parent.Context);
            return viewHolder;
        }
    }
}
