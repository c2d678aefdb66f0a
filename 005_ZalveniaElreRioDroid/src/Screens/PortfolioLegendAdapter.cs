/*
 * Lists the product summaries that have at least one policy as chart legend rows, each painted
 * with the legend color for its row position. The filtered sequence is rebuilt whenever Items is
 * assigned, and the list shows no rows before that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PortfolioLegendAdapter : RecyclerView.Adapter
    {
        private List<DashboardProductSummary> _items;
        public IEnumerable<DashboardProductSummary> DisplayedItems { get; private set; }

        public List<DashboardProductSummary> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                // Summaries whose NumberOfPolicy is null or zero are left out; the query is lazy
                // and re-runs on each Count or ElementAt.
                if (_items != null)
                    DisplayedItems = _items.Where(arg => arg.NumberOfPolicy != null && arg.NumberOfPolicy > 0);
            }
        }

        public override int ItemCount => DisplayedItems?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as PortfolioLegendViewHolder;
            var item = DisplayedItems.ElementAt(position);
            // Colors follow the displayed position, not the position in Items, so a filtered-out
            // summary takes no color.
            itemHolder.UpdateData(item, ChartColor.LegendColor[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listview_legend, parent, false);
            var viewHolder = new PortfolioLegendViewHolder(view);
            return viewHolder;

        }
    }
}
