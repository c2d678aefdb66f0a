/*
 * Carries an investment plan whose camelCase JSON keys map onto its properties. It also has a
 * constructor that copies every value from another plan; all six values are value types, so the
 * copy can then be changed without touching the source.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    public class BigInvestmentPlan
    {
        [JsonProperty("financeSpecialProject")]
        public long FinanceSpecialProject { get; set; }
        [JsonProperty("financeCapital")]
        public long FinanceCapital { get; set; }
        /// <summary>
        /// Unlike the other amounts, CurrentSavings is unsigned and cannot hold a negative value.
        /// </summary>
        [JsonProperty("currentSavings")]
        public ulong CurrentSavings { get; set; }
        [JsonProperty("startingFinancing")]
        public long StartingFinancing { get; set; }
        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }
        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }


        /// <summary>
        /// Copies all six values one by one, and a null argument throws NullReferenceException. A
        /// property added to the class must also be copied here, or copies will leave it at its
        /// default.
        /// </summary>
        public BigInvestmentPlan(BigInvestmentPlan bigInvestmentPlan)
        {
            this.FinanceSpecialProject = bigInvestmentPlan.FinanceSpecialProject;
            this.FinanceCapital = bigInvestmentPlan.FinanceCapital;
            this.CurrentSavings = bigInvestmentPlan.CurrentSavings;
            this.StartingFinancing = bigInvestmentPlan.StartingFinancing;
            this.InvestmentRates = bigInvestmentPlan.InvestmentRates;
            this.InflationRates = bigInvestmentPlan.InflationRates;
        }

        public BigInvestmentPlan()
        {
        }
    }
}
