/*
 * Backs a list of quotes whose rows open a quote for editing and can be swiped away. The adapter
 * also serves as the touch helper adapter. Moves are refused. A dismiss reports the quote to
 * OnDeleteQuoteRequest, then removes it from Items and tells the RecyclerView.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Plugin.Connectivity;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Views;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.Content;
using Top.Defaults.Drawabletoolbox;
using Android.Graphics;
using Java.IO;
using Zalvenia.ElreRio.Droid;
using Zalvenia.ElreRio.Core;
using Android.Media;
using Java.Util;
using Dorveza.Core.Helpers;
using Microsoft.AppCenter.Crashes;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
		#region PropertyChanged
		public List<Quote> Items { get; set; }
        public INavigator Navigator { get; set; }
        public Action<Quote> OnDeleteQuoteRequest { get; set; }
        #endregion

        #region Properties
        public override int ItemCount => Items?.Count() ?? 0;
        #endregion

        #region Public methods
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as QuoteRequestItemViewHolder;
            var item = Items.ElementAt(position);
            itemHolder.UpdateData(item);

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_quoterequest_item, parent, false);
            // Each holder gets the Navigator that the adapter holds when the holder is created.
            var viewHolder = new QuoteRequestItemViewHolder(view)
            {
                Navigator = Navigator
            };
            return viewHolder;

        }

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            // Returning false means a drag is never accepted, so rows keep their order.
            return false;
        }

        public void OnItemDismiss(int position)
        {
            var item = Items[position];
            // The callback runs before removal, so the quote is still in Items when it runs.
            // Remove drops the first equal item, which is the one at position unless the list
            // holds duplicates.
            OnDeleteQuoteRequest?.Invoke(item);

            Items.Remove(item);
            // NotifyItemRemoved lets the RecyclerView update just the one row instead of rebinding
            // the whole list.
            NotifyItemRemoved(position);
        }
        #endregion
    }
}
