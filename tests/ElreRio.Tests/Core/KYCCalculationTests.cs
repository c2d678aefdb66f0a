using Xunit;
using Zalvenia.ElreRio.Core.Helpers;

namespace ElreRio.Tests.Core
{
    /// <summary>
    /// Expected figures are the spreadsheet's PV, PMT and FV at the real monthly rate
    /// (5% - 2%) / 12.
    /// </summary>
    public class KYCCalculationTests
    {
        [Fact]
        public void RetirementNeedsTheSumThatPaysTheMonthlyIncome()
        {
            Assert.Equal(360622, KYCRetirementCalculation.GetTotalSavedRetirement(20, 2000, 5, 2));
        }

        [Fact]
        public void RetirementSavingSpreadsTheSumOverTheYearsLeft()
        {
            Assert.Equal(1121, KYCRetirementCalculation.GetMonthlySavedRetirement(500000, 25, 5, 2));
            Assert.Equal(0, KYCRetirementCalculation.GetMonthlySavedRetirement(500000, 0, 5, 2));
        }

        [Fact]
        public void SavingsGrowWithTheShareOfIncomePutAside()
        {
            var total = KYCSavingCalculation.GetTotalSavingAmount(60000, 10, 10000, 5000, 10, 5, 2);
            Assert.Equal(90111, total);
            Assert.Equal(500, KYCSavingCalculation.GetMonthlyIncome(total, 20, 5, 2));
        }
    }
}
