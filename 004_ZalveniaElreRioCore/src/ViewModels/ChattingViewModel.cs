/*
 * Drives a customer's chat with one agent: it loads message history in pages of 15 anchored at a
 * timestamp, sends text and image messages optimistically, receives agent messages over a SignalR
 * hub and handles confirmed deletion. Agent must be set before any command runs or any hub message
 * arrives, and a load must have filled ChatMessages before a send. A send adds a local message at
 * once, persists it through ChatMessageManager and, on success, copies the server id back and
 * broadcasts the server's copy through the hub. Paging state in _skip and _time is reset by a
 * fresh load and advanced by LoadMoreChatMessagesCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.SignalR;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ChattingViewModel : BaseViewModel
    {
        #region Data

        /// <summary>
        /// The agent whose conversation this is; its UserId scopes every server call and filters
        /// incoming hub messages, so it must be assigned before use.
        /// </summary>
        public Agent Agent { get; set; }

        private ChatMessage _chatMessage;

        private List<ChatMessage> _chatMessages;

        private List<ChatMessage> _deleteMessages;

        /// <summary>
        /// False after a fresh load and true after a load-more, letting consumers tell an older
        /// page apart from a full reload.
        /// </summary>
        public bool IsLoadMore { get; set; }

        /// <summary>
        /// Paging offset passed to the server: how many messages at or before _time have already
        /// been fetched.
        /// </summary>
        private int _skip;

        /// <summary>
        /// Anchor time for paging; reset to now on a fresh load, then moved to the first fetched
        /// message's modified time.
        /// </summary>
        private DateTime _time;

        private bool _isServiceFail;

        public bool IsServiceFail
        {
            get { return _isServiceFail; }
            set { Set(ref _isServiceFail, value); }
        }

        public ChatMessage ChatMessage
        {
            get { return _chatMessage; }
            set { Set(ref _chatMessage, value); }
        }

        public List<ChatMessage> ChatMessages
        {
            get { return _chatMessages; }
            set { Set(ref _chatMessages, value); }
        }

        /// <summary>
        /// Holds the messages matched by the last confirmed deletion; ChatMessages itself is not
        /// changed by a delete.
        /// </summary>
        public List<ChatMessage> DeletedMessages
        {
            get { return _deleteMessages; }
            set { Set(ref _deleteMessages, value); }
        }

        public User CurrentUser => UserManager.CurrentUser;

        /// <summary>
        /// Resolved from the service locator on first access and cached; SignalRHub below is
        /// instead resolved on every access.
        /// </summary>
        public UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());
        UserManager _userManager;

        public ChatMessageManager ChatMessageManager => _chatMessageManager ?? (_chatMessageManager = ServiceLocator.Current.GetInstance<ChatMessageManager>());
        ChatMessageManager _chatMessageManager;

        public BaseSignalRHub SignalRHub => ServiceLocator.Current.GetInstance<BaseSignalRHub>();

        #endregion

        #region Command

        RelayCommand _initConnectionSignalRCommand;
        public RelayCommand InitConnectionSignalRCommand
        {
            get
            {
                return _initConnectionSignalRCommand ?? (_initConnectionSignalRCommand = new RelayCommand(() =>
                {
                    SignalRHub.InitConnection();
                }));
            }
        }

        RelayCommand _stopConnectionSignalRCommant;
        public RelayCommand StopConnectionSignalRCommand
        {
            get
            {
                return _stopConnectionSignalRCommant ?? (_stopConnectionSignalRCommant = new RelayCommand(() =>
                {
                    // Stop runs on a thread-pool task, so the command returns without waiting for
                    // the connection to close.
                    Task.Run(() =>
                    {
                        SignalRHub.Stop();
                    });
                }));
            }
        }

		RelayCommand<string> _sendMessageCommand;
        public RelayCommand<string> SendMessageCommand
        {
            get
            {
                return _sendMessageCommand ?? (_sendMessageCommand = new RelayCommand<string>((message) =>
                {
                    // The local copy has no ChatMessageId until the server replies, so a delete
                    // issued before then cannot match it.
                    var item = CreateLocalMessage();
                    item.Content = message;
                    ChatMessage = item;
                    // ChatMessages must already be non-null here, which a prior
                    // GetChatMessagesCommand provides.
                    ChatMessages.Add(item);
                    _addChatMessagesServiceCommand.ExecuteAsync(item, obj =>
                    {
                        // Copying the server id onto the displayed item lets DeleteMessages find
                        // it later by id.
                        item.ChatMessageId = obj.ChatMessageId;
                        // The server's returned message, not the local item, is what gets
                        // broadcast.
                        HandleSendingMessage(obj);
                    });
                }));
            }
        }

        RelayCommand<byte[]> _sendImageCommand;
        public RelayCommand<byte[]> SendImageCommand
        {
            get
            {
                return _sendImageCommand ?? (_sendImageCommand = new RelayCommand<byte[]>((imageData) =>
                {
                    var item = CreateLocalMessage();
                    item.ImageData = imageData;
                    item.IsFile = true;
                    // Placeholder file name for the local image message; the bytes go to the
                    // server through AddChatFile.
                    item.Content = "temp.png";
                    ChatMessage = item;
                    ChatMessages.Add(item);
                    _addChatFilesServiceCommand.ExecuteAsync(imageData, obj =>
                    {
                        item.ChatMessageId = obj.ChatMessageId;
                        HandleSendingMessage(obj);
                    });
                }));
            }
        }

        RelayCommand _getChatMessagesCommand;
        public RelayCommand GetChatMessagesCommand
        {
            get
            {
                return _getChatMessagesCommand ?? (_getChatMessagesCommand = new RelayCommand(() =>
                {
                    IsLoadMore = false;
                    _skip = 0;
                    // Starting the anchor at now means the first page is the newest 15 messages.
                    _time = DateTime.UtcNow;
                    _getChatMessagesServiceCommand.ExecuteAsync(this, chatMessages =>
                    {
                        // The anchor moves only when two or more messages come back; with zero or
                        // one it stays at the current time.
                        if (chatMessages != null && chatMessages.Count > 1)
                        {
                            _time = chatMessages[0].ModifiedDatetimeUTC;
                        }
                        ChatMessages = chatMessages;
                    }, exception =>
                    {
                        IsServiceFail = true;
                    });
                }));
            }
        }

        RelayCommand _loadMoreChatMessagesCommand;
        public RelayCommand LoadMoreChatMessagesCommand
        {
            get
            {
                return _loadMoreChatMessagesCommand ?? (_loadMoreChatMessagesCommand = new RelayCommand(() =>
                {
                    IsLoadMore = true;
                    // Only messages at or before the anchor count toward the offset, so messages
                    // sent here after the load (stamped with a later time) do not shift paging.
                    // Example: 15 loaded plus 2 sent later moves _skip from 0 to 15.
                    _skip += ChatMessages == null ? 0 : ChatMessages.Count(m => m.ModifiedDatetimeUTC <= _time);
                    _getChatMessagesServiceCommand.ExecuteAsync(obj =>
                    {
                        // ChatMessages is replaced by the fetched page alone.
                        ChatMessages = obj;
                    }, exception =>
                    {
                        // Undoes the increment so a retry asks for the same page; ChatMessages is
                        // unchanged on failure, so the count matches the one added.
                        _skip -= ChatMessages == null ? 0 : ChatMessages.Count(m => m.ModifiedDatetimeUTC <= _time);
                        IsServiceFail = true;
                    });
                }));
            }
        }
        #endregion
        #region Registered Command
        RelayCommandEx<List<ChatMessage>> _getChatMessagesServiceCommand;
        RelayCommand<ChatMessage, ChatMessage> _addChatMessagesServiceCommand;
        RelayCommand<byte[], string> _uploadImageCommand;
        RelayCommand<byte[], ChatMessage> _addChatFilesServiceCommand;
        RelayCommand<string[]> _deleteMessagesCommand;
        #endregion

        public ChattingViewModel()
        {
            // The handler reads Agent when a message arrives, not at registration, so assigning
            // Agent after construction is enough.
            SignalRHub.Register("CustomerNewMessageReceived", (obj) =>
            {
                if (obj != null && obj is ChatMessage)
                {
                    var item = obj as ChatMessage;
                    // Avatar and file URL are filled only for messages belonging to this view
                    // model's agent.
                    if (item.AgentIdentityId.Equals(Agent.UserId))
                    {
                        if (!item.IsCreatedByAgent)
                        {
                            item.AvatarUrl = CurrentUser.Avatar;
                        }
                        else
                        {
                            item.AvatarUrl = Agent.AvatarUrl;
                        }
                        // When either FileId or Url is present, FileUrl is built from FileId.
                        if (!string.IsNullOrEmpty(item.FileId) || !string.IsNullOrEmpty(item.Url))
                        {
                            item.FileUrl = ServiceManager.GetImageUrl(item.FileId);
                        }
                    }
                    // This check is outside the agent match, so any agent-created message becomes
                    // the current ChatMessage, while customer-created ones never do here.
                    if (item.IsCreatedByAgent)
                    {
                        ChatMessage = item;
                    }
                }
            });
        }

        /// <summary>
        /// Builds an unsent customer-side message for the current agent; its modified time of now
        /// places it after the paging anchor.
        /// </summary>
        ChatMessage CreateLocalMessage()
        {
            return new ChatMessage
            {
                CustomerIdentityId = CurrentUser.UserId,
                IsCreatedByAgent = false,
                ChatStatus = ChatStatus.New,
                CreatedDatetimeUTC = DateTime.UtcNow,
                ModifiedDatetimeUTC = DateTime.UtcNow,
                AgentIdentityId = Agent.UserId,
                AvatarUrl = CurrentUser.Avatar
            };
        }

        protected override void InitCommands()
        {
            _uploadImageCommand = new RelayCommand<byte[], string>((imageData) =>
            {
                return ChatMessageManager.UploadImageFile("CHAT", imageData);
            });

            _addChatMessagesServiceCommand = new RelayCommand<ChatMessage, ChatMessage>((chatmessage) =>
            {
                // Only content, file id and the file flag are sent; the returned message carries
                // the server-assigned id.
                return ChatMessageManager.AddChatMessage(Agent.UserId, chatmessage.Content, chatmessage.FileId, chatmessage.IsFile);
            });

            _addChatFilesServiceCommand = new RelayCommand<byte[], ChatMessage>((imageData) =>
            {
                return ChatMessageManager.AddChatFile(Agent.UserId, imageData);
            });

            _getChatMessagesServiceCommand = new RelayCommandEx<List<ChatMessage>>(() =>
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            // Requests 15 messages relative to the anchor,
                                                                                            // skipping the _skip already loaded.
                                                                                            var list = ChatMessageManager.GetChatMessageListFromServer(_time, Agent.UserId, 15, _skip);
                                                                                            foreach (var item in list)
                                                                                            {
                                                                                                // Customer-written messages get the current user's
                                                                                                // avatar and agent-written ones the agent's.
                                                                                                if (!item.IsCreatedByAgent)
                                                                                                {
                                                                                                    item.AvatarUrl = CurrentUser.Avatar;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    item.AvatarUrl = Agent.AvatarUrl;
                                                                                                }
                                                                                            }
                                                                                            return list;
                                                                                        }
                                                                                        catch (Exception)
                                                                                        {
                                                                                            // Any server exception is absorbed and answered with
                                                                                            // the locally stored messages, which skip the avatar
                                                                                            // assignment above.
                                                                                            return ChatMessageManager.GetChatMessageListFromLocal(Agent.UserId);
                                                                                        }

                                                                                    });
            _deleteMessagesCommand = new RelayCommand<string[]>((messageIds) =>
            {

                ChatMessageManager.DeleteMessages(Agent.UserId, messageIds);
            });
        }

        public void DeleteMessages(string[] messageIds)
        {
            // Nothing is deleted unless the user confirms in this dialog.
            DialogService.ShowMessage(AppResources.DoYouWantToDeleteTheseMessages, "", AppResources.ButtonOK, AppResources.ButtonCancel, (isOkClick) =>
            {
                // User accepted deleting the messages
                if (isOkClick)
                {
                    _deleteMessagesCommand.ExecuteAsync(messageIds, this, () =>
                    {
                        // Selects held messages whose server id is in the list; for ids a and b
                        // against held messages a and c, DeletedMessages becomes [a].
                        var deleteMessages = ChatMessages.Where(item => messageIds.Contains(item.ChatMessageId));
                        DeletedMessages = deleteMessages.ToList();
                    });
                }
            });
        }

		private void HandleSendingMessage(ChatMessage message)
		{
			// The outgoing copy carries the sender's avatar before being pushed to the hub.
			message.AvatarUrl = CurrentUser.Avatar;
			SignalRHub.SendData<ChatMessage>("CustomerSendMessage", message);
		}
	}
}
