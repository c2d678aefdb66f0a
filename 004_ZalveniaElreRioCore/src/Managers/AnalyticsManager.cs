using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Reports which features the customer uses.
    /// </summary>
    public class AnalyticsManager : BaseManager
    {
        /// <summary>
        /// Records one use of the feature with this code; returns whether the server took it.
        /// </summary>
        public bool Track(string featureId)
        {
            return ServiceManager.AnalyticsTrack(new FeatureAnalytics { FeatureId = featureId });
        }
    }
}
