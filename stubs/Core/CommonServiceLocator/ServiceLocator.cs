// Stand-in for CommonServiceLocator 1.3 (namespace Microsoft.Practices.ServiceLocation).
using System;

namespace Microsoft.Practices.ServiceLocation
{
    /// <summary>
    /// The ambient locator; the application sets its provider once at start.
    /// </summary>
    public static class ServiceLocator
    {
        static ServiceLocatorProvider _currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (_currentProvider == null)
                    throw new InvalidOperationException("ServiceLocationProvider must be set.");

                return _currentProvider();
            }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            _currentProvider = newProvider;
        }
    }
}
