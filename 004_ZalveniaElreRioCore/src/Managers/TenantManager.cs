using Dorveza.Core.Definition;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Configs;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The tenant (the insurer brand) this app runs for, and its configuration.
    /// </summary>
    public class TenantManager : BaseManager
    {
        /// <summary>
        /// The tenant's key, known once LoadTenantConfigs has run.
        /// </summary>
        public string TenantKey { get; private set; }

        /// <summary>
        /// The tenant's configuration as last loaded.
        /// </summary>
        public GetTenantConfigsResponse.ConfigData Configs { get; private set; }

        /// <summary>
        /// Asks the server which tenant this is, then for that tenant's configuration, which the
        /// screens then read as IBrandingConfigs (registered here when the host has not).
        /// </summary>
        public void LoadTenantConfigs()
        {
            TenantKey = ServiceManager.GetTenantInfo();
            Configs = ServiceManager.GetTenantConfigs(TenantKey);
            if (Configs == null)
            {
                return;
            }
            if (!SimpleIoc.Default.IsRegistered<IBrandingConfigs>())
            {
                var branding = new BrandingConfigs();
                SimpleIoc.Default.Register<IBrandingConfigs>(() => branding);
            }
            (SimpleIoc.Default.GetInstance<IBrandingConfigs>() as BrandingConfigs)?.Apply(Configs);
        }
    }
}
