/*
 * Branding settings: colors held as int values, logo bytes, a map of feature settings keyed by
 * string, and a map of other string settings. The lookup methods take string keys into these
 * settings.
 */
using System.Collections.Generic;
using Dorveza.Core.Models;

namespace Dorveza.Core.Definition
{
    public interface IBrandingConfigs
    {
        int MainColor1 { get; set; }
        int MainColor2 { get; set; }
        int MainColor3 { get; set; }

        int BackgroundColor1 { get; set; }
        int BackgroundColor2 { get; set; }

        /// <summary>
        /// These two colors are read-only, unlike the other colors.
        /// </summary>
        int SingPassColor { get; }
        int GrabColor { get; }

        int MenuBackgroundColor { get; set; }

        int ProfileNotificationArrowColor { get; set; }

        byte[] LogoContent { get; set; }

        Dictionary<string, FeatureConfig> Features { get; set; }

        Dictionary<string, string> OtherConfigs { get; set; }
    
        bool IsFeatureEnabled(string featureKey);

        bool HasConfig(string key);

        string GetExternalWebLink(string key);

        string GetLogoUrl(string key);

    }
}
