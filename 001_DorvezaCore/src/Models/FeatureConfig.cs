/*
 * Feature settings read from JSON under the names given in JsonProperty, so Enable fills IsEnabled
 * and LogoId fills LogoIcon. All setters but InAppBrowser are private; Json.NET still sets them
 * because of the attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dorveza.Core.Models
{
    public class FeatureConfig
    {
        [JsonProperty("Enable")]
        public bool IsEnabled { get; private set;}

        [JsonProperty("Url")]
        public string Url { get; private set; }

        [JsonProperty("Name")]
        public string Name { get; private set; }

        [JsonProperty("LogoId")]
        public string LogoIcon { get; private set; }

        /// <summary>
        /// Child features of the same type, nesting to any depth.
        /// </summary>
        [JsonProperty("SubMenu")]
        public List<FeatureConfig> SubMenu { get; private set; }

        [JsonProperty("ParentMenu")]
        public string ParentMenuName { get; private set; }

        [JsonProperty("InAppBrowser")]
        public bool InAppBrowser { get; set;}
    }
}
