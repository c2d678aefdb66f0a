using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A beneficiary on the dashboard with the policies that cover them, per product category.
    /// </summary>
    public class DashboardBeneficiary
    {
        public string Title { get; set; }

        public Dependant Beneficiary { get; set; }

        public int? NumberOfPolicy { get; set; }

        public List<DashboardProductSummary> ProductCategoryStatistics { get; set; }
    }
}
