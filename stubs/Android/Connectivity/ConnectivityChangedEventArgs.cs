// Stands in for Plugin.Connectivity's ConnectivityChangedEventArgs (not served here).
using System;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}
