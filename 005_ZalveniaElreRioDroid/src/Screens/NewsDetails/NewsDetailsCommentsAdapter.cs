/*
 * Feeds news comments to a RecyclerView. The item count comes from Comments and is zero while
 * Comments is null. Each row is inflated from item_news_comment into a
 * NewsDetailsCommentViewHolder, and binding hands the comment at that position to the holder's
 * Update. Nothing in this adapter reads IsLoadingMore or OnLoadMore.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens.NewsDetails
{
	public class NewsDetailsCommentsAdapter: RecyclerView.Adapter
    {
        public bool IsLoadingMore { get; set; }
        public Action OnLoadMore { get; set; }

        public SmartCollection<NewsPostCommentDetails> Comments { get; set; }

        public NewsDetailsCommentsAdapter() : base()
        {
        }

        public override int ItemCount => Comments?.Count ?? 0;
        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // A position at or past Count is skipped, so if the list shrank before the
            // RecyclerView was told, that row is left unbound instead of indexing past the end.
            if (position >= Comments.Count)
            {
                return;
            }

            var comment = Comments[position];
            var viewHolder = holder as NewsDetailsCommentViewHolder;
            viewHolder.Update(comment);
        }
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false: the RecyclerView attaches the row itself, while parent still
            // supplies the layout params used for inflation.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_news_comment, parent, false);
            var viewHolder = new NewsDetailsCommentViewHolder(itemView);
            return viewHolder;
        }

    }
}
