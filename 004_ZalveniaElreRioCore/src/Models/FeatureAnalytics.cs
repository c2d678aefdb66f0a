/*
 * Carries one feature identifier, with no other data or behaviour.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class FeatureAnalytics
    {
        public string FeatureId { get; set; }
    }
}
