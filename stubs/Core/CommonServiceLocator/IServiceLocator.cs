// Stand-in for CommonServiceLocator 1.3 (namespace Microsoft.Practices.ServiceLocation), which NuGet
// does not serve here: the members the project calls.
using System;

namespace Microsoft.Practices.ServiceLocation
{
    /// <summary>
    /// Resolves a service by type.
    /// </summary>
    public interface IServiceLocator : IServiceProvider
    {
        object GetInstance(Type serviceType);

        TService GetInstance<TService>();
    }
}
