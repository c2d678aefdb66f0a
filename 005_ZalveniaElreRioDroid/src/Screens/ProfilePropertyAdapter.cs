/*
 * A RecyclerView adapter that shows a list of properties. The fragment sets Items and notifies the
 * adapter. Each row inflates the property card layout into a ProfilePropertyViewHolder, which
 * receives its Property through UpdateDate. The INavigator passed to the constructor is kept in
 * Navigator.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfilePropertyAdapter : RecyclerView.Adapter
    {
        public INavigator Navigator { get; set; }

        /// <summary>
        /// Assigned by the fragment from the view model's data. The adapter does not observe the
        /// list, so changes need a NotifyDataSetChanged.
        /// </summary>
        public List<Property> Items { get; set; }

        /// <summary>
        /// A null list reports zero rows.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        public ProfilePropertyAdapter(INavigator navigator)
        {
            Navigator = navigator;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var data = Items[position];
            // The cast relies on holders coming only from OnCreateViewHolder below.
            var recyclerHolder = holder as ProfilePropertyViewHolder;

            recyclerHolder.UpdateDate(data);
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_property_card, parent, false);
            var viewHolder = new ProfilePropertyViewHolder(view);

            return viewHolder;
        }
    }
}
