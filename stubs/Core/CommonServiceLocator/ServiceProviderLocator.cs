// Stand-in for CommonServiceLocator 1.3 (namespace Microsoft.Practices.ServiceLocation): adapts any
// resolver, such as SimpleIoc.Default.GetInstance or an IServiceProvider, to IServiceLocator.
using System;

namespace Microsoft.Practices.ServiceLocation
{
    public class ServiceProviderLocator : IServiceLocator
    {
        readonly Func<Type, object> _resolve;

        public ServiceProviderLocator(Func<Type, object> resolve)
        {
            _resolve = resolve ?? throw new ArgumentNullException(nameof(resolve));
        }

        public ServiceProviderLocator(IServiceProvider provider)
            : this(provider.GetService)
        {
        }

        public object GetInstance(Type serviceType)
        {
            return _resolve(serviceType);
        }

        public TService GetInstance<TService>()
        {
            return (TService)_resolve(typeof(TService));
        }

        public object GetService(Type serviceType)
        {
            return _resolve(serviceType);
        }
    }
}
