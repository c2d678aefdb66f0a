/*
 * RecyclerView adapter that lists GridItem entries as clickable rows, reusing
 * InsuranceMenuViewHolder and InsuranceMenuItemClickListener. It keeps its own reference to the
 * list it hands to the base constructor and reports that list's count. Every row uses view type 0
 * and the ListItemClickableViewV2 layout. On bind, it attaches a click listener for the item and
 * then loads the item into the row. A nested DisclaimFooterViewHolder fills a title and two
 * subtitle labels from AppResources and bolds given phrases.
 */
using System;
using System.Collections.Generic;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Zalvenia.ElreRio.Core.Models;
using AndroidApp = Android.App.Application;

namespace Zalvenia.ElreRio.Droid.Screens.Partners
{
    public class MembersTabAdapter : InsuranceMenuAdapter
    {
        private const int Footer = 1;

        private readonly List<GridItem> _dataSource;
        public MembersTabAdapter(List<GridItem> dataSource)
            : base(dataSource)
        {
            _dataSource = dataSource;
        }

        /// <summary>
        /// A null list gives zero rows instead of an exception.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (_dataSource == null)
                {
                    return 0;
                }
                return _dataSource.Count;
            }
        }

        /// <summary>
        /// Holders of any other type are left untouched. A new listener is attached on every bind,
        /// so a recycled row's click always refers to the item now at its position.
        /// </summary>
        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as InsuranceMenuViewHolder;
            if (item != null)
            {
                item.ItemView.SetOnClickListener(new InsuranceMenuItemClickListener(_dataSource[position]));
                item.Load(_dataSource[position]);
            }
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row itself; the parent is
            // still passed so the row's layout parameters resolve against it.
            var viewHolder = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItemClickableViewV2, parent, false);
            return new InsuranceMenuViewHolder(viewHolder);
        }

        /// <summary>
        /// Every row reports type 0, so OnCreateViewHolder always builds the same kind of holder.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return 0;
        }

        private class DisclaimFooterViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            private Android.Content.Context context;

            public DisclaimFooterViewHolder(View itemView, Android.Content.Context context) : base(itemView)
            {
                // Stored before the font lookup, because the Context property read on the next
                // line returns this field.
                this.context = context;

                var typeface = Helper.TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
                var disclaimerTitle = Core.Resources.AppResources.DisclaimerTitle;
                var disclaimerSubtitle1 = Core.Resources.AppResources.DisclaimerSubtitle1;
                // The second subtitle is a format string whose first placeholder receives 2.7,
                // formatted with the current culture's number format.
                var disclaimerSubtitle2 = string.Format(Core.Resources.AppResources.DisclaimerSubtitle2, 2.7);
                itemView.FindViewById<TextView>(Resource.Id.titleLabel).Text = disclaimerTitle;
                itemView.FindViewById<TextView>(Resource.Id.titleLabel).Typeface = typeface;
                // The first subtitle bolds one phrase. The second passes an empty array, so it
                // goes through the same path unstyled.
                SetTextWithSpan(itemView.FindViewById<TextView>(Resource.Id.disclaimerSubtitleLabel1), disclaimerSubtitle1, new string[] { "Wellnex Medical Rates" });
                SetTextWithSpan(itemView.FindViewById<TextView>(Resource.Id.disclaimerSubtitleLabel2), disclaimerSubtitle2, new string[0]);
            }

            public DisclaimFooterViewHolder(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public Android.Content.Context Context { get => context; set => context = value; }

            private void SetTextWithSpan(TextView textView, string text, string[] spanText)
            {
                var spannableText = new SpannableStringBuilder(text);
                foreach (var span in spanText)
                {
                    var styleSpan = new StyleSpan(Android.Graphics.TypefaceStyle.Bold);
                    // Each phrase must occur in the text; only its first ordinal match is bolded.
                    var start = text.IndexOf(span, 0, StringComparison.Ordinal);
                    var end = start + span.Length;
                    // ExclusiveInclusive: text inserted at the span's end takes the bold style,
                    // while text inserted at its start does not.
                    spannableText.SetSpan(styleSpan, start, end, SpanTypes.ExclusiveInclusive);
                }

                textView.TextFormatted = spannableText;
            }
        }
    }
}
