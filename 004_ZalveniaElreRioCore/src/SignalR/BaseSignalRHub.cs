/*
 * Base for a client connection to the "ChatHub" SignalR hub. InitConnection needs a current user.
 * It connects to the configured SignalR address with that user's id, creates the hub proxy, starts
 * the connection in the background and subscribes server events. Those events are forwarded to an
 * actions handler, where app code registers callbacks by key through Register and Unregister. Stop
 * detaches and disposes the connection. Sending and starting swallow every exception.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dorveza.Core.Services.RF;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Task = System.Threading.Tasks.Task;

namespace Zalvenia.ElreRio.Core.SignalR
{
    public abstract class BaseSignalRHub
    {
        private const string HUB_PROXY = "ChatHub";
        protected HubConnection _hubConnection;
        protected IHubProxy _hubProxy;
        private ISignalRActionsHandler _actionsHandler;
        private ISignalREventSubscriber _eventRegister;
        private UserManager _userManager;
        private IServiceConfig _serviceconfig;

        /// <summary>
        /// Default handler and subscriber are created lazily on first use; subclasses may override
        /// them to supply others.
        /// </summary>
        protected virtual ISignalRActionsHandler ActionsHandler =>
            _actionsHandler ?? (_actionsHandler = new SignalRActionsHandler());

        protected virtual ISignalREventSubscriber EventRegister =>
            _eventRegister ?? (_eventRegister = new SignalREventSubscriber());

        public UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

        private IServiceConfig ServiceConfig
        {
            get { return _serviceconfig ?? (_serviceconfig = ServiceLocator.Current.GetInstance<IServiceConfig>()); }
            set { _serviceconfig = value; }
        }


        /// <summary>
        /// Starts as Connected and is replaced by each StateChanged event from the connection.
        /// </summary>
        protected ConnectionState _state = ConnectionState.Connected;

        protected BaseSignalRHub() { }

        public virtual void InitConnection()
        {
            var user = UserManager.CurrentUser;
            // Without a user no connection is built and fields are left as they were.
            if (user == null)
                return;

            // Sent as query-string values with the connection, so the server receives the user id.
            var parameters = new Dictionary<string, string>
            {
                {"userId", user.UserId}
            };
            _hubConnection = new HubConnection(ServiceConfig.ServiceSignalRUrl, parameters) ;
            _hubConnection.StateChanged += HubConnection_StateChanged;
            _hubConnection.Closed += HubConnection_Closed;

            //Create proxy
            SetProxy();
            // Not awaited, so InitConnection returns before the connection is up, and a failed
            // start is silently ignored.
            Task.Run(Start);

            //Register server events
            EventRegister.Subscribe(_hubProxy, ActionsHandler);
        }

        public void SetProxy()
        {
            _hubProxy = _hubConnection.CreateHubProxy(HUB_PROXY);
        }

        /// <summary>
        /// Async void with every exception ignored, so callers cannot learn of a failure. A call
        /// before InitConnection or after Stop throws on the null proxy inside the try block, and
        /// that exception is swallowed too.
        /// </summary>
        public virtual async void SendData<TData>(string channel, TData data)
        {
            try
            {
                await _hubProxy.Invoke(channel, data);
            }
            catch
            {
                // ignored
            }
        }

        protected virtual void HubConnection_Closed() { }

        protected virtual void HubConnection_StateChanged(StateChange state)
        {
            _state = state.NewState;
        }

        public virtual async Task Start()
        {
            try
            {
                await _hubConnection.Start();
            }
            catch
            {
                // ignored
            }
        }

        public virtual void Stop()
        {
            // Handlers are detached before Stop so that the shutdown's own state changes and
            // Closed event do not reach this object. A connection that is already Disconnected is
            // left as it is, but the proxy is always cleared.
            if (_hubConnection != null && _hubConnection.State != ConnectionState.Disconnected)
            {
                _hubConnection.StateChanged -= HubConnection_StateChanged;
                _hubConnection.Closed -= HubConnection_Closed;
                _hubConnection.Stop();
                _hubConnection.Dispose();
                _hubConnection = null;
            }
            _hubProxy = null;
        }

        //Actions handler

        public void Register(string key, System.Action<object> handler)
        {
            ActionsHandler.Register(key, handler);
        }

        public void Unregister(string key, System.Action<object> handler)
        {
            ActionsHandler.Unregister(key, handler);
        }

        public void Invoke(string key, object parameter)
        {
            // Calls the local callbacks for a key directly, the same way an incoming server event
            // would.
            ActionsHandler.Invoke(key, parameter);
        }
    }
}
