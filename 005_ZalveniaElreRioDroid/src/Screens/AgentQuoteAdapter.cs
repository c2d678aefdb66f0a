/*
 * Lists an agent's quotes in sections with sub-headers. The base adapter owns Data, a sequence of
 * groups; each group's Items become rows. GroupEnabled turns the grouping on. BindItemViewHolder
 * locates a quote by section and row, and GetItemViewHolder builds rows that carry the adapter's
 * Navigator.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using FFImageLoading;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views;
using System.Linq;
using Zalvenia.ElreRio.Core;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentQuoteAdapter : BaseSubHeaderRecyclerViewAdapter<Quote>
    {
        public override bool GroupEnabled => true;
        public AgentQuoteAdapter(Context ctx) : base(ctx) { }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            var itemHolder = holder as AgentQuoteViewHolder;
            // ElementAt walks Data to the section index, and the row index then picks the quote
            // inside that group.
            var group = Data.ElementAt(position.Section);
            var item = group.Items[position.Row];
            itemHolder.UpdateData(item);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.quote_agent_item, parent, false);

            // Hands over the adapter's Navigator so that each row can navigate on its own.
            var itemHolder = new AgentQuoteViewHolder(view) { Navigator = Navigator };
            return itemHolder;
        }
    }
}
