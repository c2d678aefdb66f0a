using System;
using Excel.FinancialFunctions;

namespace Zalvenia.ElreRio.Core.Helpers
{
	static class KYCSavingCalculation
	{
		/// <summary>
		/// What the savings grow to after duration years: the current and other savings plus
		/// percentOfYearlyIncome of the yearly income put aside each month, growing at the real
		/// monthly rate. The rates are whole percentages.
		/// </summary>
		internal static long GetTotalSavingAmount (
			long yearlyIncome, long percentOfYearlyIncome, long currentSavings, long otherSavings,
			long duration, long investmentRate, long inflationRate)
		{
			var savings = currentSavings + otherSavings;
			// With no time to grow, the total is what is already saved.
			if (duration <= 0) {
				return savings;
			}

			// For example, 12000 a year at 10% puts 100 aside each month.
			var monthlySaving = yearlyIncome * percentOfYearlyIncome / 100.0 / 12;

			var futureValue = Financial.Fv (
				MonthlyRealRate (investmentRate, inflationRate),
				duration * 12,
				-monthlySaving,
				-savings,
				PaymentDue.EndOfPeriod);

			return (long)Math.Round (futureValue);
		}

		/// <summary>
		/// The monthly income the saved total pays out over duration years at the real monthly
		/// rate; 0 when there are no years to pay over.
		/// </summary>
		internal static long GetMonthlyIncome (long totalSavingAmount, long duration, long investmentRate, long inflationRate)
		{
			if (duration <= 0) {
				return 0;
			}

			// Pmt returns an outflow as a negative number, so it is negated here.
			var payment = Financial.Pmt (
				MonthlyRealRate (investmentRate, inflationRate),
				duration * 12,
				-totalSavingAmount,
				0,
				PaymentDue.EndOfPeriod);

			return (long)Math.Round (payment);
		}

		/// <summary>
		/// 5% investment and 2% inflation give (0.05 - 0.02) / 12 = 0.0025.
		/// </summary>
		internal static double MonthlyRealRate (long investmentRate, long inflationRate)
		{
			return (investmentRate / 100.0 - inflationRate / 100.0) / 12;
		}
	}
}
