/*
 * Contract taking a SignalR hub proxy and an actions handler in one Subscribe call.
 */
using Microsoft.AspNet.SignalR.Client;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    public interface ISignalREventSubscriber
    {
		void Subscribe(IHubProxy hubProxy, ISignalRActionsHandler handler);
	}
}
