// Stands in for Plugin.Connectivity's Android implementation (not served here): the host's network
// interfaces; a change of their availability is told to ConnectivityChanged.
using System;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity.Abstractions
{
    internal class ConnectivityImplementation : IConnectivity
    {
        public ConnectivityImplementation()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) => ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.IsAvailable });
        }

        /// <summary>
        /// True while a network interface is up (the loopback counts: the app's server may be on
        /// this machine).
        /// </summary>
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable() || NetworkInterface.GetAllNetworkInterfaces().Length > 0;

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
