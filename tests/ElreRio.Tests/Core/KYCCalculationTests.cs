/*
 * Checks the KYC calculators against spreadsheet figures, and checks the protection and retirement
 * view models against the signed-in user's age.
 */
using System;
using Microsoft.Practices.ServiceLocation;
using Xunit;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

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
            // This matches the present value of 240 monthly payments of 2000 at 0.25% a month:
            // 2000 × (1 − 1.0025^−240) / 0.0025 ≈ 360,622.
            Assert.Equal(360622, KYCRetirementCalculation.GetTotalSavedRetirement(20, 2000, 5, 2));
        }

        [Fact]
        public void RetirementSavingSpreadsTheSumOverTheYearsLeft()
        {
            // 500000 × 0.0025 / (1.0025^300 − 1) ≈ 1121. With zero years left, the expected
            // payment is 0.
            Assert.Equal(1121, KYCRetirementCalculation.GetMonthlySavedRetirement(500000, 25, 5, 2));
            Assert.Equal(0, KYCRetirementCalculation.GetMonthlySavedRetirement(500000, 0, 5, 2));
        }

        [Fact]
        public void SavingsGrowWithTheShareOfIncomePutAside()
        {
            var total = KYCSavingCalculation.GetTotalSavingAmount(60000, 10, 10000, 5000, 10, 5, 2);
            Assert.Equal(90111, total);
            // Paying out the 90111 over 240 months at 0.25% a month gives about 500 a month.
            Assert.Equal(500, KYCSavingCalculation.GetMonthlyIncome(total, 20, 5, 2));
        }

        [Fact]
        public void BigInvestmentWithoutCurrentSavingStillSavesTheWholeTarget()
        {
            // 100000 × 0.0025 / (1.0025^120 − 1) ≈ 715.5, and the cast to long cuts it to 715.
            Assert.Equal(715, (long)KYCBigInvestmentCalculation.GetEveryMonthSavedAmount(10, 100000, 0, 0, 5, 2));
        }

        [Fact]
        public void ProtectionAndRetirementCountTheYearsFromTheUsersAge()
        {
            new CoreHost((method, args) => null);
            var users = new UserManager();
            var inner = ServiceLocator.Current;
            // The inner locator is captured before the provider is replaced, so the lambda defers
            // to CoreHost's locator and not to itself.
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(type => type == typeof(UserManager) ? users : inner.GetInstance(type)));
            // The user was born thirty years and thirty days ago, so the age is 30 and the date
            // sits away from a birthday boundary.
            AppData.Instance.User = new User { UserId = "u1", DOB = DateTime.Today.AddYears(-30).AddDays(-30) };

            var protection = new KYCMyIncomeProtectionViewModel { FamilyMonthlyLifestyleExpenses = 2000, StopSupportingAge = 60, UnplannedYears = 5, InflationRates = 4, MonthlyLoanCost = 0 };
            var retirement = new KYCMyRetirementViewModel { RetireAtAge = 65, StartSavingInYear = 5 };

            Assert.Equal(24000 * 25 * Math.Pow(1.04, 25), protection.UnplannedCalculation(), 0);
            // 30 is the retirement age of 65, less the age of 30, less the 5 years before saving
            // starts.
            Assert.Equal(30, retirement.SavingDuration);
        }
    }
}
