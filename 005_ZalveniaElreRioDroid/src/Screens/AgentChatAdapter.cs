/*
 * Feeds a day-grouped list of chat messages to a RecyclerView, with each day's section row placed
 * after its messages. Each message row gets a view type built from bit flags for the sender's side
 * and for image content, and GetItemViewHolder turns that type into a text holder or a photo
 * holder, inflated with 5dp vertical margins. Binding gives each holder its message, the adapter's
 * current edit mode and two callbacks. A long press reports the message through OnItemLongClick,
 * and a checkbox change writes IsSelected on the message itself.
 */
using Dorveza.Droid.Views;
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Screens;
using Zalvenia.ElreRio.Droid.Views;
using IndexPath=Zalvenia.ElreRio.Droid.Views.BaseSubHeaderRecyclerViewAdapter<Zalvenia.ElreRio.Core.Models.ChatMessage>.IndexPath;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentChatAdapter : BaseSubHeaderRecyclerViewAdapter<ChatMessage>
    {
        /// <summary>
        /// View types are flags: agent or customer is one bit, and the photo bit is ORed in, so an
        /// agent image is 4 | 8 = 12 and a customer image is 2 | 8 = 10.
        /// </summary>
        private const int CustomerItemViewType = 2;
        private const int AgentItemViewType = 4;
        private const int PhotoItemType = 8;

        public AgentChatAdapter(Context context) : base(context)
        {
        }

        public override bool GroupEnabled => true;

        public override SectionPosition SectionPosition => SectionPosition.Bottom;

        public Action<ChatMessage> OnItemLongClick { get; set; }

        public bool IsEditMode { get; set; }

        public override int GetItemViewType(int position)
        {
            // A zero type from the base is passed through as is. Any other value means the
            // position is a message row, which is resolved to its section and row.
            int itemViewType = base.GetItemViewType(position);
            if (itemViewType != 0)
            {
                IndexPath indexPath = GetRealPositionInList(position);
                var group = Data.ElementAt(indexPath.Section);
                ChatMessage message = group.Items[indexPath.Row];

                bool isImageFile = CheckImageFile(message.Content);

                if (message.IsCreatedByAgent)
                {
                    return isImageFile ? AgentItemViewType | PhotoItemType : AgentItemViewType;
                }
                return isImageFile ? CustomerItemViewType | PhotoItemType : CustomerItemViewType;
            }
            return itemViewType;
        }

        private bool CheckImageFile(string fileName)
        {
            // Null or empty content is never treated as an image.
            if (string.IsNullOrEmpty(fileName))
                return false;

            // Double quotes are stripped before the extension is taken, and the extension is
            // upper-cased with its dot. So quoted content such as "a.png" becomes .PNG before the
            // lookup in Constant.ImageExtension.
            return Constant.ImageExtension.Contains(Path.GetExtension(fileName.Replace("\"", "")).ToUpper());
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            var group = Data.ElementAt(position.Section);
            ChatMessage item = group.Items.ElementAt(position.Row);
            // Both callbacks close over this position's message, so a recycled holder acts on
            // whatever message it was last bound to.
            Action OnLongClick = () =>
            {
                OnItemLongClick?.Invoke(item);
            };
            Action<bool> OnCheckChange = isChecked =>
            {
                item.IsSelected = isChecked;
            };

            switch (holder)
            {
                case MessageChatViewHolder messageChatViewolder:
                    messageChatViewolder.OnLongClick = OnLongClick;
                    messageChatViewolder.OnCheckChange = OnCheckChange;
                    // Edit mode reaches a holder only when it is bound, so a change to IsEditMode
                    // shows only on rows that are rebound after it.
                    messageChatViewolder.IsEditMode = IsEditMode;
                    messageChatViewolder.UpdateData(item);
                    break;
                case PhotoChatViewHolder photoPhotoChatViewHolder:
                    photoPhotoChatViewHolder.OnLongClick = OnLongClick;
                    photoPhotoChatViewHolder.OnCheckChange = OnCheckChange;
                    photoPhotoChatViewHolder.IsEditMode = IsEditMode;
                    photoPhotoChatViewHolder.UpdateData(item);
                    break;
            }
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            // The two plain types get text rows, and every other type, including 10 and 12, goes
            // to the photo path.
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
            int layoutResId = 0;
            // Photo layouts are picked by side: 10 gives the customer layout and 12 gives the
            // agent layout.
            switch (viewType)
            {
                case CustomerItemViewType | PhotoItemType:
                    layoutResId = Resource.Layout.item_chat_customer_photo;
                    break;
                case AgentItemViewType | PhotoItemType:
                    layoutResId = Resource.Layout.item_chat_agent_photo;
                    break;
            }

            // A 5dp margin above and below is set through new layout params, which replace the
            // ones produced by inflation.
            int verticalMargin = (int)UnitConverter.ConvertDpToPx(parent.Context, 5);
            var layoutParam = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent, RecyclerView.LayoutParams.WrapContent);
            layoutParam.TopMargin = verticalMargin;
            layoutParam.BottomMargin = verticalMargin;

            var view = LayoutInflater.From(parent.Context).Inflate(layoutResId, parent, false);
            view.LayoutParameters = layoutParam;
            PhotoChatViewHolder holder = new PhotoChatViewHolder(view);

            return holder;
        }

        private RecyclerView.ViewHolder GetMessageViewHolder(ViewGroup parent, int viewType)
        {
            int layoutResId = 0;

            if (viewType == AgentItemViewType)
            {
                layoutResId = Resource.Layout.item_chat_agent_message;
            }
            else
            {
                layoutResId = Resource.Layout.item_chat_customer_message;
            }

            int verticalMargin = (int)UnitConverter.ConvertDpToPx(parent.Context, 5);
            var layoutParam = new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent, RecyclerView.LayoutParams.WrapContent);
            layoutParam.TopMargin = verticalMargin;
            layoutParam.BottomMargin = verticalMargin;

            var view = LayoutInflater.From(parent.Context).Inflate(layoutResId, parent, false);
            view.LayoutParameters = layoutParam;
            // Message holders get the Navigator, which they use to open a file message's URL on
            // tap.
            MessageChatViewHolder holder = new MessageChatViewHolder(view)
            {
                Navigator = Navigator
            };

            return holder;
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is AgentChatHeaderViewHolder headerViewHolder)
            {
                // Here position is the section index, and the row shows that section's title,
                // which is the day string set by the fragment.
                var group = Data.ElementAt(position);
                var sectionOverview = group.Group;
                headerViewHolder.UpdateData(sectionOverview.Title);
            }
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_chat_header, parent, false);
            AgentChatHeaderViewHolder agentChatHeaderViewHolder = new AgentChatHeaderViewHolder(view);

            return agentChatHeaderViewHolder;
        }
    }
}
