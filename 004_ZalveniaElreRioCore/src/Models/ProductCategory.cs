/*
 * Describes a product category as a SQLite row, with a copy constructor that duplicates another
 * category.
 */
using Dorveza.Core.Models;
using SQLite;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Models
{
    public class ProductCategory : BaseAutoIncrease
    {
        public string ProductId { get; set; }

        public string Name { get; set; }

        public string ShortDescription { get; set; }

        public string IconId { get; set; }

        public string IconURL { get; set; }

        public int OrderNumber { get; set; }

        [Ignore]
        public Dictionary<string, string> ProductTypes { get; set; }

        public ProductCategory()
        { }

        /// <summary>
        /// Copies every property, including Url. ProductTypes ends up as the same dictionary
        /// object, so adding or removing entries through the copy also changes the original.
        /// ProductTypes is marked Ignore and is never stored in the table.
        /// </summary>
        public ProductCategory(ProductCategory productCategory)
        {
            this.ProductId = productCategory.ProductId;
            this.Name = productCategory.Name;
            this.ShortDescription = productCategory.ShortDescription;
            this.IconId = productCategory.IconId;
            this.IconURL = productCategory.IconURL;
            this.OrderNumber = productCategory.OrderNumber;
            this.ProductTypes = productCategory.ProductTypes;
            this.Url = productCategory.Url;
        }

        public string Url { get; set; }
    }
}
