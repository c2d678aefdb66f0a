// Stands in for Plugin.Connectivity's CrossConnectivity (not served here): the device's
// connectivity.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        private static readonly Lazy<IConnectivity> _current = new Lazy<IConnectivity>(() => new ConnectivityImplementation());

        public static IConnectivity Current => _current.Value;
    }
}
