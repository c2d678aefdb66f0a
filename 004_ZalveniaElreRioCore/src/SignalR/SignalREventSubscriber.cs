/*
 * Binds the server's "CustomerNewMessageReceived" hub method to the actions handler under the same
 * key.
 */
using Microsoft.AspNet.SignalR.Client;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.SignalR
{
    class SignalREventSubscriber : ISignalREventSubscriber
    {
        public void Subscribe(IHubProxy hubProxy, ISignalRActionsHandler handler)
        {
            SubscribeIncomingChatMessageEvent(hubProxy, handler);
        }

        private void SubscribeIncomingChatMessageEvent(IHubProxy hubProxy, ISignalRActionsHandler handler)
        {
            // Each call's argument is deserialized as a ChatMessage, so app code must register
            // with exactly this key to receive it.
            hubProxy.On("CustomerNewMessageReceived", (ChatMessage chatMessage) =>
            {
                handler.Invoke("CustomerNewMessageReceived", chatMessage);
            });
        }
    }
}
