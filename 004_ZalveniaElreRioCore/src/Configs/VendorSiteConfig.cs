/*
 * Holds compile-time constant addresses of a vendor site root and two section pages beneath that
 * same root path.
 */
namespace Zalvenia.ElreRio.Core.Configs
{
    public static class VendorSiteConfig
    {
        public const string VendorSite = "https://partner.vendor-portal.example/Vendor";
        public const string HealthFitness = "https://partner.vendor-portal.example/Vendor/healthandfitness";
        public const string Lifestyle = "https://partner.vendor-portal.example/Vendor/lifestyle";
    }
}
