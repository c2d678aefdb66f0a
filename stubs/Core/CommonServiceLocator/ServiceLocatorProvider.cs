// Stand-in for CommonServiceLocator 1.3 (namespace Microsoft.Practices.ServiceLocation).
namespace Microsoft.Practices.ServiceLocation
{
    /// <summary>
    /// Hands out the locator that ServiceLocator.Current returns.
    /// </summary>
    public delegate IServiceLocator ServiceLocatorProvider();
}
