namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// IM Product category.
    /// This class is derived from ProductCategory class.
    /// </summary>
    public class IMProductCategory : ProductCategory
    {
        /// <summary>
        /// Gets or sets the IM URL.
        /// </summary>
        /// <value>The IM URL.</value>
        public string IMUrl { get; set; }
    }
}
