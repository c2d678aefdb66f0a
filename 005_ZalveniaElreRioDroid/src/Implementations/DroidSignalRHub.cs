/*
 * Keeps a SignalR hub connection on Android tied to network state. InitConnection subscribes to
 * connectivity changes and starts the base connection only while the device is online. When the
 * network returns and the inherited _state is Disconnected, or when the connection closes while
 * online, InitConnection runs again on the UI thread through DispatcherHelper.
 */
using Dorveza.Core.Helpers;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Practices.ServiceLocation;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Zalvenia.ElreRio.Core.SignalR;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class DroidSignalRHub : BaseSignalRHub
    {
        private DispatcherHelper _dispatcherHelper;

        public DroidSignalRHub() : base()
        {
        }

        public DispatcherHelper DispatcherHelper
        {
            get
            {
                return _dispatcherHelper ?? (_dispatcherHelper = ServiceLocator.Current.GetInstance<DispatcherHelper>());
            }
        }

        public override void InitConnection()
        {
            // Unsubscribing first keeps a single handler attached, since InitConnection runs again
            // on every reconnect.
            CrossConnectivity.Current.ConnectivityChanged -= OnConnectivityChanged;
            CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;

            if (!CrossConnectivity.Current.IsConnected)
            {
                // Offline: the handler subscribed above retries once connectivity returns,
                // provided the state is Disconnected.
                return;
            }

            base.InitConnection();
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected)
            {
                // Any other state is skipped, so a connection that is already open or in progress
                // is not restarted.
                if (_state == Microsoft.AspNet.SignalR.Client.ConnectionState.Disconnected)
                {
                    DispatcherHelper.RunOnUIThread(InitConnection);
                }
            }
        }

        protected override void HubConnection_Closed()
        {
            // A close while offline is not retried here; the connectivity handler takes over when
            // the network comes back.
            if (!CrossConnectivity.Current.IsConnected)
            {
                return;
            }

            DispatcherHelper.RunOnUIThread(() =>
            {
                InitConnection();
            });
        }
    }
}
