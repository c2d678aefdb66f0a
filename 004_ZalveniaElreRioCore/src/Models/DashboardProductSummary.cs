namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Number of policies in one product category (or of one beneficiary); null counts as 0.
    /// </summary>
    public class DashboardProductSummary
    {
        public string ProductCategory { get; set; }

        public int? NumberOfPolicy { get; set; }

        public double TotalPremium { get; set; }
    }
}
