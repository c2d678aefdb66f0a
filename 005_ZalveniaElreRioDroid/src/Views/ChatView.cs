/*
 * Vertical layout built in code: a reverse-layout RecyclerView filling the height above, then an
 * input row and an edit row, of which Mode shows one. User actions leave only through events. Send
 * raises OnTextSent. The image button picks through a service-located IImagePicker and raises
 * OnImageSent. The delete and cancel buttons raise their own events. LoadMoreListener watches
 * scrolling and raises OnLoadMore when the last adapter position is visible. The caller owns the
 * adapter and sets it through Adapter.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition.Interfaces;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// A conversation: the messages newest at the bottom (position 0), and below them either the
    /// input row (text, send, image) or, in edit mode, the delete and cancel buttons. Scrolling up
    /// to the oldest message asks for more while LoadMoreEnabled.
    /// </summary>
    public class ChatView : LinearLayout
    {
        private RecyclerView _recyclerView;
        private LinearLayoutManager _layoutManager;
        private LinearLayout _inputLayout;
        private LinearLayout _editLayout;
        private AppCompatEditText _messageEditText;
        /// <summary>
        /// Initialize hides the edit row itself, so the input row shows until Mode is first set,
        /// whatever _mode holds.
        /// </summary>
        private ChatViewMode _mode;

        public event EventHandler<string> OnTextSent;
        public event EventHandler<byte[]> OnImageSent;
        public event EventHandler OnLoadMore;
        public event EventHandler OnDeleteButtonPress;
        public event EventHandler OnCancelButtonPress;

        /// <summary>
        /// Checked on every scroll callback. While true, each callback with the oldest message in
        /// view raises OnLoadMore again, so handlers can see repeats.
        /// </summary>
        public bool LoadMoreEnabled { get; set; }

        public RecyclerView.Adapter Adapter
        {
            get => _recyclerView.GetAdapter();
            set => _recyclerView.SetAdapter(value);
        }

        public ChatViewMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                // A mode that is neither Normal nor Edit hides both rows.
                _inputLayout.Visibility = value == ChatViewMode.Normal ? ViewStates.Visible : ViewStates.Gone;
                _editLayout.Visibility = value == ChatViewMode.Edit ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public ChatView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ChatView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        /// <summary>
        /// Positions are adapter positions, where 0 is the newest message at the bottom.
        /// </summary>
        public void ScrollToItem(int position, bool smooth)
        {
            if (smooth)
            {
                _recyclerView.SmoothScrollToPosition(position);
            }
            else
            {
                _recyclerView.ScrollToPosition(position);
            }
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            // reverseLayout is true, so position 0 is drawn at the bottom and later positions
            // stack above it.
            _layoutManager = new LinearLayoutManager(context, LinearLayoutManager.Vertical, true);
            _recyclerView = new RecyclerView(context);
            _recyclerView.SetLayoutManager(_layoutManager);
            _recyclerView.AddOnScrollListener(new LoadMoreListener(this));
            // Height 0 with weight 1 lets the list take all height left by the row beneath it.
            AddView(_recyclerView, new LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1));

            _inputLayout = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            var imageButton = new AppCompatImageButton(context);
            imageButton.SetImageResource(Resource.Drawable.icon_attachment_small);
            _messageEditText = new AppCompatEditText(context);
            var sendButton = new AppCompatButton(context) { Text = "Send" };
            _inputLayout.AddView(imageButton);
            _inputLayout.AddView(_messageEditText, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            _inputLayout.AddView(sendButton);
            AddView(_inputLayout);

            // Starts hidden so that only the input row shows at first.
            _editLayout = new LinearLayout(context) { Orientation = Orientation.Horizontal, Visibility = ViewStates.Gone };
            var deleteButton = new AppCompatButton(context) { Text = Core.Resources.AppResources.Remove };
            var cancelButton = new AppCompatButton(context) { Text = Core.Resources.AppResources.ButtonCancel };
            _editLayout.AddView(deleteButton, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            _editLayout.AddView(cancelButton, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            AddView(_editLayout);

            sendButton.Click += (sender, e) =>
            {
                // Blank text is not sent; the box is cleared once the text is handed on.
                var text = _messageEditText.Text;
                // The text is sent as typed, not trimmed, so " hi " arrives with its spaces.
                // Whitespace-only text stays in the box.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    _messageEditText.Text = string.Empty;
                    OnTextSent?.Invoke(this, text);
                }
            };
            // A picker is resolved on each press. A cancelled pick gives null bytes and raises
            // nothing.
            imageButton.Click += (sender, e) => ServiceLocator.Current.GetInstance<IImagePicker>().PickImage((imageBytes, type) =>
            {
                if (imageBytes != null)
                {
                    OnImageSent?.Invoke(this, imageBytes);
                }
            });
            // Both events pass this ChatView as sender with EventArgs.Empty.
            deleteButton.Click += (sender, e) => OnDeleteButtonPress?.Invoke(this, EventArgs.Empty);
            cancelButton.Click += (sender, e) => OnCancelButtonPress?.Invoke(this, EventArgs.Empty);
        }

        private class LoadMoreListener : RecyclerView.OnScrollListener
        {
            private readonly ChatView _chatView;

            public LoadMoreListener(ChatView chatView)
            {
                _chatView = chatView;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);
                // A missing adapter counts as zero items, so no load-more is raised.
                var itemCount = recyclerView.GetAdapter()?.ItemCount ?? 0;
                // The oldest message is the last position, shown at the top.
                if (_chatView.LoadMoreEnabled && itemCount > 0 && _chatView._layoutManager.FindLastVisibleItemPosition() == itemCount - 1)
                {
                    _chatView.OnLoadMore?.Invoke(_chatView, EventArgs.Empty);
                }
            }
        }
    }
}
