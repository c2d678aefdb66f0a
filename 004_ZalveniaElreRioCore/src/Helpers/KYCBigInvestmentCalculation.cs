using Excel.FinancialFunctions;

namespace Zalvenia.ElreRio.Core.Helpers
{
	static class KYCBigInvestmentCalculation
	{
		/// <summary>
		/// Returns the monthly amount to save. The rates are whole percentages and the durations
		/// are in years.
		/// </summary>
		internal static double GetEveryMonthSavedAmount (
			long financeSpecialProjectDuration, long finance, long currentSaving, long startFinancingFromNow,
			long investmentRates, long inflationRates)
		{

			// When there is no time between the financing start and the
			// project end, the result is 0.
			if (financeSpecialProjectDuration == startFinancingFromNow) {
				return 0;
			}

			// This is the real monthly rate. For example, 5% investment and 2% inflation give
			// (0.05 - 0.02) / 12 = 0.0025.
			var interestRate = (investmentRates / 100.0 - inflationRates / 100.0) / 12;

			// Years are converted to months. For example, a project end of 10 and a start of 5
			// give 60 periods.
			var numberOfPeriod = (financeSpecialProjectDuration - startFinancingFromNow) * 12;

			var periodicPaymentOut = Financial.Pmt (
				interestRate,
				numberOfPeriod,
				-currentSaving,
				finance,
				PaymentDue.EndOfPeriod);

			// Pmt returns an outflow as a negative number, so it is negated here to give a
			// positive saving amount.
			return -periodicPaymentOut;
		}
	}
}
