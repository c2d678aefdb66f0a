/*
 * Shows a chat with one agent: ChatView input events become commands on ChattingViewModel, and
 * view-model property changes flow back into the list. _messages holds every loaded message as one
 * flat list. It is regrouped by day into AgentChatAdapter after each page load or deletion, while
 * a single live message is inserted into the adapter's existing groups instead. The SignalR
 * connection is started in OnStart and stopped in OnStop. A long press switches both the adapter
 * and the ChatView between normal mode and edit mode, where checked rows can be deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentChatFragment : BaseFragmentWithDynamicHeader<AgentChatHeader, ChattingViewModel>
    {
        /// <summary>
        /// The same string is both the grouping key and the section title, so messages are grouped
        /// by their UTC calendar day.
        /// </summary>
        private const string DateFormat = "dd-MM-yyyy";

        protected override int LayoutResource => Resource.Layout.fragment_chat;

        private AgentChatAdapter _adapter;
        private ChatView _messageChatView;
        private ChatView MessageChatView => _messageChatView ?? (_messageChatView = FindViewById<ChatView>(Resource.Id.messageChatView));
        /// <summary>
        /// Flat source list that the day groups are rebuilt from; the delete handler also reads
        /// selection from it.
        /// </summary>
        private readonly List<ChatMessage> _messages = new List<ChatMessage>();

        public AgentChatFragment()
        {
        }

        public AgentChatFragment(Agent agent)
        {
            TabBarHidden = true;
            // The agent is stored on the view model before the view exists, so OnCreatedView can
            // pass it to the header.
            ViewModel.Agent = agent;
        }

        protected override void LoadData(object arg)
        {
            ViewModel.GetChatMessagesCommand.Execute(null);
        }

        public override void OnStart()
        {
            base.OnStart();

            ViewModel.InitConnectionSignalRCommand.Execute(null);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Paging is turned back on at every resume, even after a failure or an empty page
            // turned it off.
            MessageChatView.LoadMoreEnabled = true;
        }

        public override void OnStop()
        {
            base.OnStop();

            ViewModel.StopConnectionSignalRCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.Agent = ViewModel.Agent;
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;

            MessageChatView.OnTextSent += OnMessageChatViewTextSent;
            MessageChatView.OnImageSent += OnMessageChatViewImageSent;
            MessageChatView.OnLoadMore += OnLoadMore;
            MessageChatView.OnDeleteButtonPress += OnMessageChatViewDeleteButtonPress;
            MessageChatView.OnCancelButtonPress += OnMessageChatViewCancelButtonPress;

            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnMessageChatViewCancelButtonPress(object sender, EventArgs e)
        {
            UpdateUIMode(ChatViewMode.Normal);
        }

        private void OnMessageChatViewDeleteButtonPress(object sender, EventArgs e)
        {
            // Selection is read from all loaded messages, which the adapter's checkboxes
            // set through IsSelected.
            string[] deleteIds = _messages.Where(message => message.IsSelected).Select(message => message.ChatMessageId).ToArray();
            // The ids go to the view model, and the rows leave the list only when it raises
            // DeletedMessages.
            ViewModel.DeleteMessages(deleteIds);
        }

        private void OnMessageChatViewImageSent(object sender, byte[] e)
        {
            ViewModel.SendImageCommand.Execute(e);
        }

        private void OnLoadMore(object sender, EventArgs e)
        {
            ViewModel.LoadMoreChatMessagesCommand.Execute(null);
        }

        private void OnMessageChatViewTextSent(object sender, string message)
        {
            ViewModel.SendMessageCommand.Execute(message);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.ChatMessage):
                    UpdateChatMessage(ViewModel.ChatMessage);
                    break;
                case nameof(ViewModel.ChatMessages):
                    UpdateChatMessages(ViewModel.ChatMessages);
                    break;
                case nameof(ViewModel.IsServiceFail):
                    // Any change to IsServiceFail turns paging off; the new value is not checked.
                    MessageChatView.LoadMoreEnabled = false;
                    break;
                case nameof(ViewModel.DeletedMessages):
                    DeleteChatMessages(ViewModel.DeletedMessages);
                    break;
            }
        }

        private void DeleteChatMessages(List<ChatMessage> deletedMessages)
        {
            if (_adapter == null)
            {
                _adapter = new AgentChatAdapter(Application.Context)
                {
                    OnItemLongClick = OnItemLongClick
                };
            }

            if (deletedMessages != null)
            {
                // Except compares using ChatMessage's default equality and also drops duplicates
                // from the kept list. A null list skips removal but still rebuilds and refreshes
                // the whole list.
                List<ChatMessage> messages = _messages.Except(deletedMessages).ToList();
                _messages.Clear();
                _messages.AddRange(messages);
            }

            IEnumerable<GroupSections<ChatMessage>> data = GroupMessage(_messages);

            _adapter.Data = data;
            _adapter.NotifyDataSetChanged();
        }

        private void OnItemLongClick(ChatMessage message)
        {
            switch (MessageChatView.Mode)
            {
                case ChatViewMode.Normal:
                    // The toggle depends only on the ChatView's current mode, not on which message
                    // was pressed.
                    UpdateUIMode(ChatViewMode.Edit);
                    break;
                case ChatViewMode.Edit:
                    UpdateUIMode(ChatViewMode.Normal);
                    break;
            }
        }

        private void UpdateUIMode(ChatViewMode mode)
        {
            switch (mode)
            {
                case ChatViewMode.Normal:
                    _adapter.IsEditMode = false;
                    MessageChatView.Mode = ChatViewMode.Normal;
                    break;
                case ChatViewMode.Edit:
                    _adapter.IsEditMode = true;
                    MessageChatView.Mode = ChatViewMode.Edit;
                    break;
            }
        }

        private void UpdateChatMessages(List<ChatMessage> messages)
        {
            if (_adapter == null)
            {
                _adapter = new AgentChatAdapter(Application.Context)
                {
                    Navigator = Navigator,
                    OnItemLongClick = OnItemLongClick
                };
            }

            MessageChatView.LoadMoreEnabled = true;
            // Row counts are taken before and after regrouping to tell apart a first load, a page
            // that added rows, and an empty page. For example, 12 rows growing to 20 notifies 8
            // rows inserted at position 12.
            int currentDataCount = _adapter.ItemCount;

            if(messages != null)
                _messages.AddRange(messages);

            IEnumerable<GroupSections<ChatMessage>> data = GroupMessage(_messages);
          
            _adapter.Data = data;
            int newDataCount = _adapter.ItemCount;

            if (currentDataCount == 0)
            {
                // On the first load the adapter is attached to the view instead of notifying
                // ranges.
                MessageChatView.Adapter = _adapter;
            }
            else if (newDataCount > currentDataCount)
            {
                // With day sections at the bottom of each group, older items land at the end of
                // the list, after the rows already shown.
                _adapter.NotifyItemRangeInserted(currentDataCount, newDataCount - currentDataCount);
            }
            else if (newDataCount == currentDataCount)
            {
                // No new rows means no older messages are left, so paging stops until the next
                // resume.
                MessageChatView.LoadMoreEnabled = false;
            }
        }

        private IEnumerable<GroupSections<ChatMessage>> GroupMessage(List<ChatMessage> messages)
        {
            // The query is deferred: groups and their item collections are rebuilt from messages
            // each time it is enumerated. Distinct keeps first-seen order, so group order, like
            // item order within a group, follows the order of messages.
            IEnumerable<GroupSections<ChatMessage>> data = messages.Select(arg => arg.CreatedDatetimeUTC.ToString(DateFormat)).Distinct().Select(arg => new GroupSections<ChatMessage>
            {
                Group = new Group { Title = arg },
                Items = messages.Where(arg1 => arg1.CreatedDatetimeUTC.ToString(DateFormat).Equals(arg)).ToSmartCollection()
            });
            return data;
        }

        private void UpdateChatMessage(ChatMessage message)
        {
            // Adapter and view changes are run on the UI thread through the shared activity
            // instance.
            Activity activity = (Activity)BaseActivity.Instance;
            activity.RunOnUiThread(
                () =>
                {
                    if (_adapter == null)
                    {
                        _adapter = new AgentChatAdapter(Application.Context);
                        MessageChatView.Adapter = _adapter;
                    }

                    List<GroupSections<ChatMessage>> groups = _adapter.Data?.ToList();
                    groups = InsertNewMessage(groups, message);
                    _adapter.Data = groups;
                    // The message also goes to the front of _messages, so a later regroup still
                    // contains it.
                    _messages.Insert(0, message);

                    // The first message of an empty chat gets a full refresh. Otherwise rows are
                    // inserted at the top: 2 when a new day group was created (its message and its
                    // section row), else 1, and the list scrolls there.
                    if (groups.Count == 1 && groups[0].Items.Count == 1)
                    {
                        _adapter.NotifyDataSetChanged();
                    }
                    else
                    {
                        _adapter.NotifyItemRangeInserted(0, groups[0].Items.Count == 1 ? 2 : 1);
                        MessageChatView.ScrollToItem(0, true);
                    }
                }
           );
        }

        private List<GroupSections<ChatMessage>> InsertNewMessage(List<GroupSections<ChatMessage>> groups, ChatMessage message)
        {
            if (groups == null)
            {
                groups = new List<GroupSections<ChatMessage>>();
            }

            string dateString = message.CreatedDatetimeUTC.ToString(DateFormat);

            // SingleOrDefault throws if two groups share a title; groups built here and in
            // GroupMessage keep titles unique.
            GroupSections<ChatMessage> group = groups.SingleOrDefault(arg => arg.Group.Title.Equals(dateString));
            if (group != null)
            {
                SmartCollection<ChatMessage> messages = group.Items;
                // A message for an existing day goes first in that day's items, while a new day
                // becomes the first group.
                messages.Insert(0, message);
                group.Items = messages;
            }
            else
            {
                GroupSections<ChatMessage> groupSection = new GroupSections<ChatMessage>
                {
                    Group = new Group { Title = dateString },
                    Items = new SmartCollection<ChatMessage> { message }
                };
                groups.Insert(0, groupSection);
            }

            return groups;
        }

        private void OnBackButtonClicked(object sender, EventArgs e)
        {
            Navigator.GoBack();
        }

        protected override void SetBindings()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops view-model changes from reaching a disposed fragment.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            base.Dispose(disposing);
        }
    }
}
