using System;
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The chat with one agent. Messages read from or sent to the server are kept locally under
    /// the agent's id, so the chat still shows when the server cannot be reached.
    /// </summary>
    public class ChatMessageManager : BaseManager
    {
        /// <summary>
        /// Uploads a file for a chat and returns the id the server gives it.
        /// </summary>
        public string UploadImageFile(string fileModule, byte[] imageData)
        {
            return ServiceManager.UploadFile(fileModule, imageData);
        }

        public ChatMessage AddChatMessage(string agentId, string content, string fileId, bool isFile)
        {
            return SaveToLocal(agentId, ServiceManager.AddChatMessage(agentId, content, fileId, isFile));
        }

        public ChatMessage AddChatFile(string agentId, byte[] imageData)
        {
            return SaveToLocal(agentId, ServiceManager.AddChatFiles(agentId, imageData));
        }

        /// <summary>
        /// A page of take messages counted back from startDate and offset by skip. The first page
        /// (skip 0) replaces the stored chat; later pages are added to it.
        /// </summary>
        public List<ChatMessage> GetChatMessageListFromServer(DateTime startDate, string agentId, int take, int skip)
        {
            var messages = ServiceManager.GetChatMessagesByAgent(startDate, agentId, take, skip) ?? new List<ChatMessage>();
            messages.ForEach(m => m.AgentIdentityId = agentId);
            if (skip == 0)
            {
                return ReplaceLocal(messages, m => m.AgentIdentityId == agentId);
            }
            var stored = GetLocal<ChatMessage>(m => m.AgentIdentityId == agentId).Select(m => m.ChatMessageId).ToList();
            var newMessages = messages.Where(m => !stored.Contains(m.ChatMessageId)).ToList();
            newMessages.ForEach(m => m.Id = 0);
            Repository.Save(newMessages);
            return messages;
        }

        public List<ChatMessage> GetChatMessageListFromLocal(string agentId)
        {
            return GetLocal<ChatMessage>(m => m.AgentIdentityId == agentId);
        }

        /// <summary>
        /// The stored copies go only after the server confirms; a failure throws and keeps them.
        /// </summary>
        public void DeleteMessages(string agentIdentityId, string[] messageIds)
        {
            ServiceManager.DeleteMessages(agentIdentityId, messageIds);
            Repository.DeleteList(GetLocal<ChatMessage>(m => m.AgentIdentityId == agentIdentityId && messageIds.Contains(m.ChatMessageId)));
        }

        private ChatMessage SaveToLocal(string agentId, ChatMessage message)
        {
            if (message != null)
            {
                message.AgentIdentityId = agentId;
                message.Id = 0;
                Repository.Save(message);
            }
            return message;
        }
    }
}
