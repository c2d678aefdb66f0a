/*
 * Pairs a policy id with an extra description, with no behaviour.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class PolicyEditationRecord
    {
        public string PolicyId { get; set; }
        public string AdditionalDescription { get; set; }
    }
}
