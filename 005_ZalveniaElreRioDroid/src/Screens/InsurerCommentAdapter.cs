/*
 * Shows a date-grouped list of comments and picks a row layout for each by who wrote it and
 * whether its attachment is an image. GetItemViewType encodes both facts in one number, and
 * GetItemViewHolder decodes it to choose a message or photo holder and its layout.
 * BindItemViewHolder hands each holder the comment, the edit-mode flag and callbacks. Those
 * callbacks report long presses through OnItemLongClick and write checkbox state back onto the
 * comment's IsSelected. Section headers get a separate holder that shows the group title.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;
using System;
using System.IO;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class InsurerCommentAdapter : BaseSubHeaderRecyclerViewAdapter<Comment>
    {
        /// <summary>
        /// The row view types are sums of flags: customer 2 and agent 4, plus 8 for an image. This
        /// gives message rows 2 and 4 and photo rows 10 and 12, and no two combinations collide.
        /// </summary>
        private const int CustomerItemViewType = 2;
        private const int AgentItemViewType = 4;
        private const int PhotoItemType = 8;
        public override bool GroupEnabled => true;
        public System.Action<Comment> OnItemLongClick { get; set; }
        public bool IsEditMode { get; set; }

        public override SectionPosition SectionPosition => SectionPosition.Bottom;

        public InsurerCommentAdapter(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// A base view type of zero is returned unchanged. Any other value is treated as an item
        /// row and replaced by the encoded type of the comment at that row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var itemViewType = base.GetItemViewType(position);
            if (itemViewType != 0)
            {
                // The flat adapter position is mapped to a section and row so the comment can be
                // read from its group.
                var sectionPosition = GetRealPositionInList(position);
                var group = Data.ElementAt(sectionPosition.Section);
                var item = group.Items[sectionPosition.Row];

                var isAttachmentImage = CheckImageFile(item.AttachmentType);

                if (item.IsCreatedByAgent)
                {
                    if (isAttachmentImage)
                    {
                        // An image posted by an agent yields 8 + 4 = 12.
                        return PhotoItemType + AgentItemViewType;
                    }
                    return AgentItemViewType;
                }

                if (isAttachmentImage)
                {
                    return PhotoItemType + CustomerItemViewType;
                }
                return CustomerItemViewType;
            }

            return itemViewType;
        }

        /// <summary>
        /// Returns false when there is no attachment type, so plain text comments fall through to
        /// the message types.
        /// </summary>
        private bool CheckImageFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // Double quotes are stripped before the extension is taken, and the result is
            // upper-cased before the lookup. For example, "\"scan.jpg\"" becomes ".JPG".
            return Constant.ImageExtension.Contains(Path.GetExtension(fileName.Replace("\"", "")).ToUpper());
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            var group = Data.ElementAt(position.Section);
            var item = group.Items.ElementAt(position.Row);

            // Both callbacks capture this row's comment, so a recycled holder that is rebound gets
            // callbacks for its new comment.
            var longClick = new System.Action(() => OnItemLongClick?.Invoke(item));
            var checkChange = new System.Action<bool>(isChecked =>
            {
                // The fragment's delete handler later collects the comments whose IsSelected is
                // true.
                item.IsSelected = isChecked;
            });

            switch (holder)
            {
                case MessageCommentViewHolder messageCommentHolder:
                    messageCommentHolder.OnLongClick = longClick;
                    messageCommentHolder.OnCheckChange = checkChange;
                    // Holders receive the edit-mode flag only when they are bound.
                    messageCommentHolder.IsEditMode = IsEditMode;
                    messageCommentHolder.UpdateData(item);
                    break;
                case PhotoCommentViewHolder photoHolder:
                    photoHolder.OnLongClick = longClick;
                    photoHolder.OnCheckChange = checkChange;
                    photoHolder.IsEditMode = IsEditMode;
                    photoHolder.UpdateData(item);
                    break;
                default:
                    return;
            }
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            // Only types 2 and 4 use the message layouts. Every other type reaching this point
            // goes to the photo path.
            if (viewType == AgentItemViewType || viewType == CustomerItemViewType)
            {
                viewHolder = GetMessageViewHolder(parent, viewType);
            }
            else
            {
                viewHolder = GetPhotoViewHolder(parent, viewType);
            }

            return viewHolder;
        }

        private RecyclerView.ViewHolder GetPhotoViewHolder(ViewGroup parent, int viewType)
        {
            var layoutId = 0;

            switch (viewType)
            {
                case PhotoItemType + CustomerItemViewType:
                    layoutId = Resource.Layout.item_comment_photo_customer;
                    break;

                case PhotoItemType + AgentItemViewType:
                    layoutId = Resource.Layout.item_comment_image_agent;
                    break;
            }

            // Rows get full width and 5 dp margins above and below, converted to pixels for the
            // device's density.
            var padding = (int)UnitConverter.ConvertDpToPx(parent.Context, 5f);
            var param = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            param.TopMargin = padding;
            param.BottomMargin = padding;
            // Inflating with attachToRoot false leaves adding the view to the RecyclerView itself.
            var view = LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false);
            view.LayoutParameters = param;
            var viewHolder = new PhotoCommentViewHolder(view);

            return viewHolder;
        }

        private RecyclerView.ViewHolder GetMessageViewHolder(ViewGroup parent, int viewType)
        {
            var layoutId = 0;
            if (viewType == AgentItemViewType)
            {
                layoutId = Resource.Layout.item_comment_agent;
            }
            else
            {
                layoutId = Resource.Layout.item_comment_customer;
            }

            var padding = (int)UnitConverter.ConvertDpToPx(parent.Context, 5f);
            var param = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            param.TopMargin = padding;
            param.BottomMargin = padding;
            var view = LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false);
            view.LayoutParameters = param;
            var viewHolder = new MessageCommentViewHolder(view);

            return viewHolder;
        }

        /// <summary>
        /// Here position is a section index, and the header shows that group's title.
        /// </summary>
        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var sectionHolder = holder as AgentChatHeaderViewHolder;
            var item = Data.ElementAt(position);
            var group = item.Group;
            sectionHolder.UpdateData(group.Title);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_chat_header, parent, false);
            var viewHolder = new AgentChatHeaderViewHolder(view);
            return viewHolder;
        }
    }
}
