/*
 * Shows a list of suggestion strings in a RecyclerView, one SuggestionAgentViewHolder per row. A
 * click on a row reaches the adapter through the holder's OnViewClick event, and the adapter
 * raises OnItemClick with that row's string. Rows are read from Items, which may be null.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens.AddAgent
{
    public class SuggestionAgentAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        public event System.Action<string> OnItemClick;

        public List<string> Items { get; set; }

        public bool IsSearch { get; set; }

        public INavigator Navigator { get; set; }

        /// <summary>
        /// A null Items list gives zero rows, so OnBindViewHolder never indexes into it.
        /// </summary>
        public override int ItemCount => (Items != null ? Items.Count : 0);

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // The cast relies on every holder having been made by OnCreateViewHolder below.
            var suggest = holder as SuggestionAgentViewHolder;

            var data = Items[position];
            suggest.UpdateData(data);
            // Holders are recycled and rebound many times. Removing the handler before adding it
            // keeps exactly one subscription, so one click raises OnItemClick once and not once
            // per bind.
            suggest.OnViewClick -= OnViewClick;
            suggest.OnViewClick += OnViewClick;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.suggestion_agent_item, parent, false);

            var holder = new SuggestionAgentViewHolder(view);
            return holder;
        }

        void OnViewClick(string data)
        {
            OnItemClick?.Invoke(data);
        }
    }
}
