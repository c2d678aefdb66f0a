using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// The customer's portfolio: policies per product category.
    /// </summary>
    public class DashboardPorfolio
    {
        public List<DashboardProductSummary> ListProductSummary { get; set; }

        /// <summary>
        /// The policy that expires next, shown as the dashboard's next renewal.
        /// </summary>
        public Policy Policy { get; set; }
    }
}
