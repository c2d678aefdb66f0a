using System;
using System.Collections.Generic;
using System.Globalization;
using Dorveza.Core.Definition;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Core.Configs
{
    /// <summary>
    /// The tenant's branding and feature switches. Colours are RGB values (0xRRGGBB); until the
    /// tenant's configuration is applied the app shows its own colours and no feature.
    /// </summary>
    public class BrandingConfigs : IBrandingConfigs
    {
        public int MainColor1 { get; set; } = 0x1B4F8A;
        public int MainColor2 { get; set; } = 0x2E7DC4;
        public int MainColor3 { get; set; } = 0x8FB8E0;

        public int BackgroundColor1 { get; set; } = 0xFFFFFF;
        public int BackgroundColor2 { get; set; } = 0xF2F4F7;

        /// <summary>
        /// SingPass's and Grab's own brand colours, whatever the tenant.
        /// </summary>
        public int SingPassColor => 0xF4333D;
        public int GrabColor => 0x00B14F;

        public int MenuBackgroundColor { get; set; } = 0x1B4F8A;

        public int ProfileNotificationArrowColor { get; set; } = 0x2E7DC4;

        public byte[] LogoContent { get; set; }

        public Dictionary<string, FeatureConfig> Features { get; set; } = new Dictionary<string, FeatureConfig>();

        public Dictionary<string, string> OtherConfigs { get; set; } = new Dictionary<string, string>();

        public bool IsFeatureEnabled(string featureKey)
        {
            return featureKey != null && Features != null && Features.TryGetValue(featureKey, out var feature) && feature != null && feature.IsEnabled;
        }

        /// <summary>
        /// True when a feature or another setting has this key.
        /// </summary>
        public bool HasConfig(string key)
        {
            return key != null && ((Features?.ContainsKey(key) ?? false) || (OtherConfigs?.ContainsKey(key) ?? false));
        }

        /// <summary>
        /// The feature's address, else the setting of that key; a key that is itself an address
        /// is its own link. Null when none applies.
        /// </summary>
        public string GetExternalWebLink(string key)
        {
            if (key == null)
            {
                return null;
            }
            if (Features != null && Features.TryGetValue(key, out var feature) && !string.IsNullOrEmpty(feature?.Url))
            {
                return feature.Url;
            }
            if (OtherConfigs != null && OtherConfigs.TryGetValue(key, out var link))
            {
                return link;
            }
            return Uri.IsWellFormedUriString(key, UriKind.Absolute) ? key : null;
        }

        /// <summary>
        /// The address of the feature's logo file, or null when it has none.
        /// </summary>
        public string GetLogoUrl(string key)
        {
            return key != null && Features != null && Features.TryGetValue(key, out var feature) && !string.IsNullOrEmpty(feature?.LogoIcon)
                ? ServiceManager.GetImageUrl(feature.LogoIcon)
                : null;
        }

        /// <summary>
        /// Takes the tenant's colours, features and settings; a colour that is missing or not
        /// "#RRGGBB" keeps its current value.
        /// </summary>
        public void Apply(GetTenantConfigsResponse.ConfigData data)
        {
            MainColor1 = Color(data.MainColor1, MainColor1);
            MainColor2 = Color(data.MainColor2, MainColor2);
            MainColor3 = Color(data.MainColor3, MainColor3);
            BackgroundColor1 = Color(data.BackgroundColor1, BackgroundColor1);
            BackgroundColor2 = Color(data.BackgroundColor2, BackgroundColor2);
            MenuBackgroundColor = Color(data.MenuBackgroundColor, MenuBackgroundColor);
            ProfileNotificationArrowColor = Color(data.ProfileNotificationArrowColor, ProfileNotificationArrowColor);
            Features = data.Features ?? new Dictionary<string, FeatureConfig>();
            OtherConfigs = data.OtherConfigs ?? new Dictionary<string, string>();
        }

        private static int Color(string hex, int current)
        {
            return hex != null && hex.Length == 7 && hex[0] == '#' && int.TryParse(hex.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb)
                ? rgb
                : current;
        }
    }
}
