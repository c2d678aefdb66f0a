using System;
using Excel.FinancialFunctions;

namespace Zalvenia.ElreRio.Core.Helpers
{
	static class KYCRetirementCalculation
	{
		/// <summary>
		/// The sum needed at retirement to receive receiveEveryMonthAmount each month for
		/// receiveIncomeDuration years while the rest stays invested at the real monthly rate. The
		/// rates are whole percentages.
		/// </summary>
		internal static long GetTotalSavedRetirement (
			long receiveIncomeDuration, long receiveEveryMonthAmount, long investmentRates, long inflationRates)
		{
			if (receiveIncomeDuration <= 0) {
				return 0;
			}

			var presentValue = Financial.Pv (
				KYCSavingCalculation.MonthlyRealRate (investmentRates, inflationRates),
				receiveIncomeDuration * 12,
				-receiveEveryMonthAmount,
				0,
				PaymentDue.EndOfPeriod);

			return (long)Math.Round (presentValue);
		}

		/// <summary>
		/// The amount to save each month for savingDuration years to reach totalSavedAmount; 0 when
		/// there are no years left to save in.
		/// </summary>
		internal static long GetMonthlySavedRetirement (
			long totalSavedAmount, long savingDuration, long investmentRates, long inflationRates)
		{
			if (savingDuration <= 0) {
				return 0;
			}

			// Pmt returns an outflow as a negative number, so it is negated here.
			var payment = Financial.Pmt (
				KYCSavingCalculation.MonthlyRealRate (investmentRates, inflationRates),
				savingDuration * 12,
				0,
				totalSavedAmount,
				PaymentDue.EndOfPeriod);

			return (long)Math.Round (-payment);
		}
	}
}
