using System.Collections.Generic;
using Dorveza.Core.Models;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// A tenant's branding and feature switches.
    /// </summary>
    public class GetTenantConfigsResponse : BaseResponse<GetTenantConfigsResponse.ConfigData>
    {
        /// <summary>
        /// Colours as "#RRGGBB"; Features keyed by feature key as IBrandingConfigs reads them.
        /// </summary>
        public class ConfigData
        {
            public string MainColor1 { get; set; }

            public string MainColor2 { get; set; }

            public string MainColor3 { get; set; }

            public string BackgroundColor1 { get; set; }

            public string BackgroundColor2 { get; set; }

            public string MenuBackgroundColor { get; set; }

            public string ProfileNotificationArrowColor { get; set; }

            public string LogoId { get; set; }

            public Dictionary<string, FeatureConfig> Features { get; set; }

            public Dictionary<string, string> OtherConfigs { get; set; }
        }
    }
}
