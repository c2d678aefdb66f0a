/*
 * Binds a list of clinics to RecyclerView rows built in code. Each row is a horizontal layout with
 * the name over the address on the left and an optional arrow on the right. OnCreateViewHolder
 * builds a row and wires its click once. OnBindViewHolder fills the row and records the clinic on
 * the holder, which the click reads at tap time.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Rows of clinics, name in HighlightColor over the address; a tap hands the clinic to
    /// OnItemClick.
    /// </summary>
    public class ClinicsAdapter : RecyclerView.Adapter
    {
        public List<ClinicInfo> Items { get; set; }

        public Color HighlightColor { get; set; }

        /// <summary>
        /// Whether each row ends with an arrow telling that it opens more.
        /// </summary>
        public bool HasArrow { get; set; } = true;

        public Action<ClinicInfo> OnItemClick { get; set; }

        /// <summary>
        /// With no items there are zero rows, so OnBindViewHolder is never asked to index a null
        /// list.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var clinic = Items[position];
            var viewHolder = (ClinicViewHolder)holder;
            viewHolder.NameTextView.Text = clinic.ClinicName;
            // The colour is applied at bind time, so a changed HighlightColor shows only on rows
            // bound after the change.
            viewHolder.NameTextView.SetTextColor(HighlightColor);
            viewHolder.AddressTextView.Text = clinic.Address;
            viewHolder.ArrowTextView.Visibility = HasArrow ? ViewStates.Visible : ViewStates.Gone;
            // Stored so that the click handler, wired once per holder, reports the clinic this
            // recycled row shows now.
            viewHolder.Clinic = clinic;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var viewHolder = new ClinicViewHolder(new LinearLayout(parent.Context) { Orientation = Orientation.Horizontal });
            viewHolder.ItemView.Click += (sender, e) => OnItemClick?.Invoke(viewHolder.Clinic);
            return viewHolder;
        }

        private class ClinicViewHolder : RecyclerView.ViewHolder
        {
            public ClinicInfo Clinic { get; set; }

            public AppCompatTextView NameTextView { get; }

            public AppCompatTextView AddressTextView { get; }

            public AppCompatTextView ArrowTextView { get; }

            public ClinicViewHolder(LinearLayout itemView) : base(itemView)
            {
                var context = itemView.Context;
                var textLayout = new LinearLayout(context) { Orientation = Orientation.Vertical };
                NameTextView = new AppCompatTextView(context);
                AddressTextView = new AppCompatTextView(context);
                ArrowTextView = new AppCompatTextView(context) { Text = ">" };
                textLayout.AddView(NameTextView);
                textLayout.AddView(AddressTextView);
                // Zero width with weight 1 gives the text column all the space the arrow leaves.
                itemView.AddView(textLayout, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
                itemView.AddView(ArrowTextView);
            }
        }
    }
}
