/*
 * Simple id and name pair for a product type.
 */
namespace Zalvenia.ElreRio.Core.Models
{
    public class ProductType
    {
        public int Id { get; set; }

        public string Name { get; set; }

    }
}
