/*
 * Keeps the savings inputs of a future-needs record as whole numbers and recomputes the projected
 * results whenever any input changes. Each input setter follows the same steps: it stores the
 * value, rewrites its display text, refreshes the totals and sets its zero warning. Percentages
 * and rates are held as whole percents here, for example 15 for 0.15, and are scaled back when
 * saved. MapSavingData loads a Savings object, or zeros when there is none. SaveSavings builds
 * updated Savings and BigInvestmentPlan objects and hands them to SaveFutureNeeds.
 */
using System;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class KYCMySavingsViewModel : KYCMyNeedsViewModel
    {
        /// <summary>
        /// Upper limits exposed for the view to bind to. None of the setters below clamp values to
        /// them.
        /// </summary>
        public long MaximumYearlyIncome { get; } = 300000;
        public long MaximumRate { get; } = 15;
        public long MaximumIncomeDuration { get; } = 70;

        public string YearlyIncomeTitle { get; } = AppResources.MyYearlyIncomeIs;
        public string CurrentSavingsTitle { get; } = AppResources.CurrentAvailableSavings;
        public string OtherSavingsTitle { get; } = AppResources.OtherAvailableSavings;
        public string SavingDurationTitle { get; } = AppResources.IWillNeedMySavingsIn;
        public string InvesmentRateTitle { get; } = AppResources.InvestmentRates;
        public string InflationRateTitle { get; } = AppResources.InflationRates;

        /// <summary>
        /// Each warning flag compares its field against one of these defaults. Because every
        /// default is zero, a warning is raised exactly when its field is zero.
        /// </summary>
        private readonly long DefaultYearlyIncome = 0L;
        private readonly long DefaultPercentOfYearlyIncome = 0L;
        private readonly long DefaultAvailableSavings = 0L;
        private readonly long DefaultOtherSavings = 0L;
        private readonly long DefaultSavingDuration = 0L;

        public string SaveButtonTitle { get; set; } = AppResources.Save;
        public string Title { get; set; } = AppResources.MySavings;

        private long _yearlyIncome;
        public long YearlyIncome
        {
            get => _yearlyIncome;
            // The backing field must be written first, because UpdateSavedValue reads the
            // YearlyIncome property. The setter raises no change notification for YearlyIncome
            // itself; only the display text and the warning do.
            set
            {
                _yearlyIncome = value;
                DisplayedYearlyIncome = GetCurrencyFormattedText(value);
                // Passes the current percent so that the saved share refreshes whether the income
                // or the percent changes.
                UpdateSavedYearlyIncome(value, PercentOfYearlyIncome);
                UpdateSavedValue();
                YearlyIncomeWarning = value == DefaultYearlyIncome;
            }
        }

        private long _percentOfYearlyIncome;
        public long PercentOfYearlyIncome
        {
            get => _percentOfYearlyIncome;
            set
            {
                // Stored before the recalculations below, because UpdateSavedValue reads
                // PercentOfYearlyIncome through its getter.
                _percentOfYearlyIncome = value;
                DisplayedSavedYearlyIncomeTitle = GetSavedYearlyIncomeTitle(value);
                UpdateSavedYearlyIncome(YearlyIncome, value);
                UpdateSavedValue();
                PercentOfYearlyIncomeWarning = value == DefaultPercentOfYearlyIncome;
            }
        }

        private long _currentSavings;
        public long CurrentSaving
        {
            get => _currentSavings;
            set
            {
                _currentSavings = value;
                DisplayedCurrentSavings = GetCurrencyFormattedText(value);
                UpdateSavedValue();
                AvailableSavingWarning = value == DefaultAvailableSavings;
            }
        }

        private long _otherSavings;
        public long OtherSavings
        {
            get => _otherSavings;
            set
            {
                _otherSavings = value;
                DisplayedOtherSavings = GetCurrencyFormattedText(value);
                UpdateSavedValue();
                OtherSavingWarning = value == DefaultOtherSavings;
            }
        }

        private long _savingDuration;
        public long SavingDuration
        {
            get => _savingDuration;
            set
            {
                _savingDuration = value;
                DisplayedSavingDuration = GetYearFormattedText(value);
                UpdateSavedValue();
                SavingDurationWarning = value == DefaultSavingDuration;
            }
        }

        private long _monthlyIncomeDuration;
        public long MonthlyIncomeDuration
        {
            get => _monthlyIncomeDuration;
            set
            {
                _monthlyIncomeDuration = value;
                DisplayedMonthlyIncomeDuration = GetYearFormattedText(value);
                UpdateSavedValue();
                // Uses a literal zero rather than a named default, with the same effect as the
                // other warnings.
                MonthlyIncomeWarning = value == 0L;
            }
        }

        private long _investmentRate;
        public long InvestmentRate
        {
            get => _investmentRate;
            set
            {
                // Unlike the amount fields, the two rate fields have no warning flag, so a zero
                // rate raises nothing.
                _investmentRate = value;
                DisplayedInvestmentRates = GetPercentFormattedText(value);
                UpdateSavedValue();
            }
        }

        private long _inflationRate;
        public long InflationRate
        {
            get => _inflationRate;
            set
            {
                _inflationRate = value;
                DisplayedInflationRates = GetPercentFormattedText(value);
                UpdateSavedValue();
            }
        }

        private string _displayedYearlyIncome;
        public string DisplayedYearlyIncome
        {
            get => _displayedYearlyIncome;
            set => Set(ref _displayedYearlyIncome, value);
        }

        private string _displayedSavedYearlyIncome;
        public string DisplayedSavedYearlyIncome
        {
            get => _displayedSavedYearlyIncome;
            set => Set(ref _displayedSavedYearlyIncome, value);
        }

        private string _displayedSavedYearlyIncomeTitle;
        public string DisplayedSavedYearlyIncomeTitle
        {
            get => _displayedSavedYearlyIncomeTitle;
            set => Set(ref _displayedSavedYearlyIncomeTitle, value);
        }

        private string _dispayedCurrentSavings;
        public string DisplayedCurrentSavings
        {
            get => _dispayedCurrentSavings;
            set => Set(ref _dispayedCurrentSavings, value);
        }

        private string _displayedOtherSavings;
        public string DisplayedOtherSavings
        {
            get => _displayedOtherSavings;
            set => Set(ref _displayedOtherSavings, value);
        }

        private string _displayedSavingDuration;
        public string DisplayedSavingDuration
        {
            get => _displayedSavingDuration;
            set => Set(ref _displayedSavingDuration, value);
        }

        private string _displayedSavedValue;
        public string DisplayedSavedValue
        {
            get => _displayedSavedValue;
            set => Set(ref _displayedSavedValue, value);
        }

        private string _displayedMonthlyIncomeDuration;
        public string DisplayedMonthlyIncomeDuration
        {
            get => _displayedMonthlyIncomeDuration;
            set => Set(ref _displayedMonthlyIncomeDuration, value);
        }

        private string _displayedMonthlyIncomeDurationTitle;
        public string DisplayedMonthlyIncomeDurationTitle
        {
            get => _displayedMonthlyIncomeDurationTitle;
            set => Set(ref _displayedMonthlyIncomeDurationTitle, value);
        }

        private string _displayedInvestmentRates;
        public string DisplayedInvestmentRates
        {
            get => _displayedInvestmentRates;
            set => Set(ref _displayedInvestmentRates, value);
        }

        private string _displayedInflationRates;
        public string DisplayedInflationRates
        {
            get => _displayedInflationRates;
            set => Set(ref _displayedInflationRates, value);
        }

        private bool yearlyIncomeWarning;
        public bool YearlyIncomeWarning
        {
            get => yearlyIncomeWarning;
            set => Set(ref yearlyIncomeWarning, value);
        }

        private bool percentOfYearlyIncomeWarning;
        public bool PercentOfYearlyIncomeWarning
        {
            get => percentOfYearlyIncomeWarning;
            set => Set(ref percentOfYearlyIncomeWarning, value);
        }

        private bool availableSavingWarning;
        public bool AvailableSavingWarning
        {
            get => availableSavingWarning;
            set => Set(ref availableSavingWarning, value);
        }

        private bool otherSavingWarning;
        public bool OtherSavingWarning
        {
            get => otherSavingWarning;
            set => Set(ref otherSavingWarning, value);
        }

        private bool savingDurationWarning;
        public bool SavingDurationWarning
        {
            get => savingDurationWarning;
            set => Set(ref savingDurationWarning, value);
        }

        private bool monthlyIncomeWarning;
        public bool MonthlyIncomeWarning
        {
            get => monthlyIncomeWarning;
            set => Set(ref monthlyIncomeWarning, value);
        }

        /// <summary>
        /// Runs the zero branch of MapSavingData. Every display string is filled and every warned
        /// field starts with its warning set.
        /// </summary>
        public KYCMySavingsViewModel()
        {
            MapSavingData(null);
        }

        /// <summary>
        /// A null futureNeeds, or one whose Savings is null, resets all inputs to zero.
        /// </summary>
        protected override void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            base.OnFutureNeedsUpdated(futureNeeds);

            MapSavingData(futureNeeds?.Savings);
        }

        /// <summary>
        /// Each assignment triggers a full recalculation using a mix of new and old values. Only
        /// the last assignment, InflationRate, sees the complete set of new inputs.
        /// </summary>
        private void MapSavingData(Savings savings)
        {
            if (savings != null)
            {
                YearlyIncome = (long)savings.MyYearlyIncome;
                // Convert.ToInt64 rounds half to even, so a stored 0.125 becomes 12.5 and then 12
                // rather than 13.
                PercentOfYearlyIncome = Convert.ToInt64(savings.SavingPercentForYearlyIncome * 100);
                CurrentSaving = savings.CurrentSavings;
                OtherSavings = savings.OtherSavings;
                SavingDuration = savings.TimeSavings;
                MonthlyIncomeDuration = (long)savings.MonthlyIncome;
                InvestmentRate = Convert.ToInt64(savings.InvestmentRates * 100);
                InflationRate = Convert.ToInt64(savings.InflationRates * 100);
            }
            else
            {
                YearlyIncome = 0;
                PercentOfYearlyIncome = 0;
                CurrentSaving = 0;
                OtherSavings = 0;
                SavingDuration = 0;
                MonthlyIncomeDuration = 0;
                InvestmentRate = 0;
                InflationRate = 0;
            }
        }

        #region Bottom Displayed Amounts

        /// <summary>
        /// The multiplication is done in long before the division by 100 as a double, and
        /// Math.Round rounds half to even. For example, 33,333 × 15 = 499,995, which divided by 100
        /// is 4,999.95 and rounds to 5,000. The result is whole but is returned as a double.
        /// </summary>
        private double GetSavedYearlyIncome(long yearlyIncome, long percentOfYearlyIncome)
        {
            var res = (long)Math.Round((yearlyIncome * percentOfYearlyIncome) / 100d);
            return res;
        }

        private string GetSavedYearlyIncomeTitle(long percent)
        {
            // AppResources.ISaveOfMyYearlyIncome is expected to contain a placeholder that
            // receives the whole percent.
            return String.Format(AppResources.ISaveOfMyYearlyIncome, percent);
        }

        private string GetMonthlyIncomeDurationTitle(long amount)
        {
            return string.Format(AppResources.ItRepresentsAMonthlyIncome, amount);
        }

        /// <summary>
        /// Called from both the YearlyIncome and PercentOfYearlyIncome setters. Each passes its new
        /// value together with the other field's current value.
        /// </summary>
        private void UpdateSavedYearlyIncome(long yearlyIncome, long percent)
        {
            var result = GetSavedYearlyIncome(yearlyIncome, percent);
            DisplayedSavedYearlyIncome = GetCurrencyFormattedText(result);
        }

        /// <summary>
        /// Runs after every input change. The total must be computed first, because the monthly
        /// income figure is derived from it.
        /// </summary>
        private void UpdateSavedValue()
        {
            var savedValue = GetTotalSavedAmount(YearlyIncome, PercentOfYearlyIncome, CurrentSaving, OtherSavings, SavingDuration, InvestmentRate, InflationRate);
            DisplayedSavedValue = GetTotalSavedAmountTitle(savedValue);

            var monthlyIncome = GetMonthlyIncomeAmount(savedValue, MonthlyIncomeDuration, InvestmentRate, InflationRate);
            DisplayedMonthlyIncomeDurationTitle = GetMonthlyIncomeTitle(monthlyIncome);
        }

        /// <summary>
        /// Passes percent and rates as whole percents, not fractions, to the shared calculation
        /// helper.
        /// </summary>
        private long GetTotalSavedAmount(long yearlyIncome, long percentOfYearlyIncome, long currentSavings, long otherSavings, long duration, long investmentRate, long inflationRate)
        {
            return Helpers.KYCSavingCalculation.GetTotalSavingAmount(yearlyIncome, percentOfYearlyIncome, currentSavings, otherSavings, duration, investmentRate, inflationRate);
        }

        /// <summary>
        /// Formats the amount as currency and inserts it into the "you will have saved" text.
        /// </summary>
        private string GetTotalSavedAmountTitle(long value)
        {
            var currency = GetCurrencyFormattedText(value);
            return string.Format(AppResources.YouWillHaveSaved, currency);
        }

        /// <summary>
        /// Takes the total from GetTotalSavedAmount together with MonthlyIncomeDuration and the two
        /// rates.
        /// </summary>
        private long GetMonthlyIncomeAmount(long totalSavingAmount, long duration, long investmentRate, long inflationRate)
        {
            return Helpers.KYCSavingCalculation.GetMonthlyIncome(totalSavingAmount, duration, investmentRate, inflationRate);
        }

        private string GetMonthlyIncomeTitle(long monthlyIncome)
        {
            var currency = GetCurrencyFormattedText(monthlyIncome);
            // The currency text fills the ItRepresentsAMonthlyIncome placeholder, so this title
            // shows the computed amount.
            return string.Format(AppResources.ItRepresentsAMonthlyIncome, currency);
        }

        #endregion

        #region Save Response

        /// <summary>
        /// Requires FutureNeeds to be non-null, because its Savings and BigInvestmentPlan are read
        /// when building the new objects.
        /// </summary>
        public void SaveSavings()
        {
            // Reverses the scaling done in MapSavingData, so a percent of 15 is stored as 0.15.
            // MyYearlyIncome and MonthlyIncome are cast to ulong.
            var savings = new Savings(FutureNeeds.Savings)
            {
                MyYearlyIncome = (ulong)YearlyIncome,
                SavingPercentForYearlyIncome = PercentOfYearlyIncome / 100d,
                CurrentSavings = CurrentSaving,
                OtherSavings = OtherSavings,
                TimeSavings = SavingDuration,
                MonthlyIncome = (ulong)MonthlyIncomeDuration,
                InvestmentRates = InvestmentRate / 100d,
                InflationRates = InflationRate / 100d
            };

            // Copies CurrentSaving into the big investment plan as well, so both parts of the
            // record carry the same current savings.
            var bigInvestmentPlan = new BigInvestmentPlan(FutureNeeds.BigInvestmentPlan)
            {
                CurrentSavings = (ulong)CurrentSaving
            };

            var updatedNeeds = new FutureNeeds(FutureNeeds)
            {
                Savings = savings,
                BigInvestmentPlan = bigInvestmentPlan
            };

            // Writes the new Savings onto the existing FutureNeeds object before saving. Readers
            // of FutureNeeds.Savings therefore see the new values even before SaveFutureNeeds
            // completes.
            FutureNeeds.Savings = updatedNeeds.Savings;
            SaveFutureNeeds(updatedNeeds);
        }

        #endregion
    }
}
