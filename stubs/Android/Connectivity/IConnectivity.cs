// Stands in for Plugin.Connectivity's IConnectivity (not served here).
using System;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }

        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
