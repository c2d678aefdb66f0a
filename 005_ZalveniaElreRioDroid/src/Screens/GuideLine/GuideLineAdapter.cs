/*
 * Lists guideline titles in a RecyclerView. Each row is bound to a title and action pair, and
 * tapping the row runs that pair's action. The holder wires the click once, and every bind
 * replaces the action it calls.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using static Android.Support.V7.Widget.RecyclerView;

namespace Zalvenia.ElreRio.Droid.Screens.GuideLine
{
    public class GuideLineViewHolder : ViewHolder
    {
        private AppCompatTextView _titleTextView;

        /// <summary>
        /// This is assigned, not added to, on every bind, so a recycled holder runs only the action
        /// for the row it is currently bound to.
        /// </summary>
        public Action OnClick { get; set; }

        /// <summary>
        /// The title view is looked up on first use and then cached.
        /// </summary>
        public AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.guide_line_item_txt_title));

        public GuideLineViewHolder(View itemView) : base(itemView)
        {
            itemView.Click += (sender, e) =>
            {
                OnClick?.Invoke();
            };
        }
    }

    public class GuideLineAdapter : Adapter
    {
        private List<Tuple<string, Action>> _guideLines;

        public GuideLineAdapter(List<Tuple<string, Action>> guideLines)
        {
            // The list is kept as given, and ItemCount reads its Count on each call, so it must
            // not be null.
            _guideLines = guideLines;
        }

        public override int ItemCount => _guideLines.Count;

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            var guideLineViewHolder = holder as GuideLineViewHolder;
            guideLineViewHolder.TitleTextView.Text = _guideLines[position].Item1;
            guideLineViewHolder.OnClick = _guideLines[position].Item2;
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.guide_line_item, parent, false);

            return new GuideLineViewHolder(view);
        }
    }
}
