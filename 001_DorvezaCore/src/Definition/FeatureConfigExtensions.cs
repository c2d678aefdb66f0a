using System.Collections.Generic;
using Dorveza.Core.Models;

namespace Dorveza.Core.Definition
{
    public static class FeatureConfigExtensions
    {
        /// <summary>
        /// The configured name of the feature, or defaultName when the feature or its name is
        /// missing; cut to maxChar characters when maxChar is above 0.
        /// </summary>
        public static string GetNameOrDefault(this Dictionary<string, FeatureConfig> features, string featureKey, string defaultName, int maxChar = 0)
        {
            FeatureConfig feature = null;
            var name = features != null && featureKey != null && features.TryGetValue(featureKey, out feature) && !string.IsNullOrEmpty(feature?.Name)
                ? feature.Name
                : defaultName;
            return maxChar > 0 && name != null && name.Length > maxChar ? name.Substring(0, maxChar) : name;
        }
    }
}
