/*
 * Simple id and name pair for a premium type.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class PremiumType
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
