using System.Collections.Generic;
using System.Globalization;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    /// <summary>
    /// The tenant's branding as TenantManager last loaded it; until it is loaded, and for what the
    /// tenant leaves out, the app's own colours and no features. Colours are 0xRRGGBB values. A
    /// value set here overrides the tenant's.
    /// </summary>
    public class BrandingConfigs : IBrandingConfigs
    {
        private int? _mainColor1;
        private int? _mainColor2;
        private int? _mainColor3;
        private int? _backgroundColor1;
        private int? _backgroundColor2;
        private int? _menuBackgroundColor;
        private int? _profileNotificationArrowColor;
        private Dictionary<string, FeatureConfig> _features;
        private Dictionary<string, string> _otherConfigs;

        private static GetTenantConfigsResponse.ConfigData Tenant => SimpleIoc.Default.GetInstance<TenantManager>().Configs;

        public int MainColor1 { get => _mainColor1 ?? Color(Tenant?.MainColor1, 0x1565C0); set => _mainColor1 = value; }
        public int MainColor2 { get => _mainColor2 ?? Color(Tenant?.MainColor2, 0x0D47A1); set => _mainColor2 = value; }
        public int MainColor3 { get => _mainColor3 ?? Color(Tenant?.MainColor3, 0x42A5F5); set => _mainColor3 = value; }
        public int BackgroundColor1 { get => _backgroundColor1 ?? Color(Tenant?.BackgroundColor1, 0xFFFFFF); set => _backgroundColor1 = value; }
        public int BackgroundColor2 { get => _backgroundColor2 ?? Color(Tenant?.BackgroundColor2, 0xF5F5F5); set => _backgroundColor2 = value; }
        public int MenuBackgroundColor { get => _menuBackgroundColor ?? Color(Tenant?.MenuBackgroundColor, 0xFFFFFF); set => _menuBackgroundColor = value; }
        public int ProfileNotificationArrowColor { get => _profileNotificationArrowColor ?? Color(Tenant?.ProfileNotificationArrowColor, 0xE53935); set => _profileNotificationArrowColor = value; }

        public int SingPassColor => 0xF4333D;

        public int GrabColor => 0x00B14F;

        public byte[] LogoContent { get; set; }

        public Dictionary<string, FeatureConfig> Features
        {
            get => _features ?? Tenant?.Features ?? new Dictionary<string, FeatureConfig>();
            set => _features = value;
        }

        public Dictionary<string, string> OtherConfigs
        {
            get => _otherConfigs ?? Tenant?.OtherConfigs ?? new Dictionary<string, string>();
            set => _otherConfigs = value;
        }

        public bool IsFeatureEnabled(string featureKey)
        {
            return featureKey != null && Features.TryGetValue(featureKey, out var feature) && feature.IsEnabled;
        }

        public bool HasConfig(string key)
        {
            return key != null && OtherConfigs.ContainsKey(key);
        }

        /// <summary>
        /// A feature's address, else the other configuration of that key.
        /// </summary>
        public string GetExternalWebLink(string key)
        {
            if (key != null && Features.TryGetValue(key, out var feature) && !string.IsNullOrEmpty(feature.Url))
            {
                return feature.Url;
            }

            return key != null && OtherConfigs.TryGetValue(key, out var link) ? link : null;
        }

        public string GetLogoUrl(string key)
        {
            return key != null && Features.TryGetValue(key, out var feature) && !string.IsNullOrEmpty(feature.LogoIcon)
                ? ServiceManager.GetImageUrl(feature.LogoIcon)
                : null;
        }

        private static int Color(string hex, int fallback)
        {
            return hex != null && hex.Length == 7 && hex[0] == '#' && int.TryParse(hex.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var color)
                ? color
                : fallback;
        }
    }
}
