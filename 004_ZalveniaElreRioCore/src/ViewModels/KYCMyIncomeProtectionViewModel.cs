/*
 * Backs an income-protection questionnaire screen. Each numeric answer is held as a raw value, and
 * its setter writes a formatted display string, may set a warning flag, and rebuilds the analytics
 * sentence from UnplannedCalculation. MapSavingData loads the answers: the constructor supplies
 * defaults, and saved values arrive whenever the inherited FutureNeeds is replaced through
 * OnFutureNeedsUpdated. SaveIncomeProtection turns the answers back into an IncomeProtection model
 * and hands it to the base class save. The user's age is derived from the app-wide user's date of
 * birth and feeds both the stop-age warning and the projected amount.
 */
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// The raw answer fields change without notification of their own; the UI-facing Displayed
    /// strings and warning flags go through Set.
    /// </summary>
    public class KYCMyIncomeProtectionViewModel : KYCMyNeedsViewModel
    {
        /// <summary>
        /// The values the two lifestyle answers are compared against to set their warning flags.
        /// </summary>
        private readonly int DefaultMonthlyLifestyleExpenses;
        private readonly int DefaultFamilyMonthlyLifestyleExpenses;

        /// <summary>
        /// Cached age in whole years, where 0 means not yet computed.
        /// </summary>
        private long _userAge;

        private long _monthlyLifestyleExpenses;
        private long _familyMonthlyLifestyleExpenses;
        private int _stopSupportingEndAge;
        private long _monthlyLoanCost;
        private int _monthlyLoanEndAge;
        private int _unplannedYears;
        /// <summary>
        /// Inflation held as a whole percentage (4 means 4 %), while the model stores a fraction;
        /// MapSavingData and SaveIncomeProtection convert between the two.
        /// </summary>
        private long _inflationRates;

        private string _displayedMonthlyLifeStyleExpenses;
        private string _displayedFamilyMonthlyLifeStyleExpenses;
        private string _displayedStopSupportingEndAge;
        private string _displayedMonthlyLoanCost;
        private string _displayedMonthlyLoanEndAge;
        private string _displayedUnplannedYears;
        private string _displayedUnplannedYearsAnalytics;
        private string _displayedInflationRates;

        private bool monthlyLifestyleExpensesWarning;
        private bool familyMonthlyLifestyleExpensesWarning;
        private bool stopSupportingAgeWarning;
        private bool monthlyLoanCostWarning;
        private bool monthlyLoanEndAgeWarning;

        private long UserAge
        {
            get
            {
                // Zero doubles as the not-computed marker, so if the computed age is 0 the
                // calculation repeats on every read.
                if (_userAge == 0)
                {
                    // Adding the elapsed span to year 1 and taking the year minus 1 gives
                    // completed years. Example: about 34 years 11 months elapsed lands in year 35,
                    // giving an age of 34. Near a birthday the result can be off by a day's worth,
                    // because leap days in the span and in the first calendar years differ.
                    var birthday = AppData.Instance.User.DOB;
                    var span = DateTime.Now - birthday;
                    var date = new DateTime(1, 1, 1) + span;
                    var age = date.Year - 1;

                    _userAge = age;
                }

                return _userAge;
            }
        }

        public long MonthlyLifestyleExpenses
        {
            get => _monthlyLifestyleExpenses;

            set
            {
                // Only the display string and warning below raise change notifications; this field
                // does not.
                _monthlyLifestyleExpenses = value;

                DisplayedMonthlyLifeStyleExpenses = GetCurrencyFormattedText(value);
                // The warning is on exactly when the amount equals
                // DefaultMonthlyLifestyleExpenses.
                MonthlyLifestyleExpensesWarning = value == DefaultMonthlyLifestyleExpenses;

                // UnplannedCalculation never reads this answer, but like all seven answer setters
                // it rebuilds the analytics sentence.
                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        public long FamilyMonthlyLifestyleExpenses
        {
            get => _familyMonthlyLifestyleExpenses;

            set
            {
                _familyMonthlyLifestyleExpenses = value;

                DisplayedFamilyMonthlyLifeStyleExpenses = GetCurrencyFormattedText(value);
                FamilyMonthlyLifestyleExpensesWarning = value == DefaultFamilyMonthlyLifestyleExpenses;

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        /// <summary>
        /// Age at which family support ends; UnplannedCalculation turns it into remaining support
        /// years using UserAge.
        /// </summary>
        public int StopSupportingAge
        {
            get => _stopSupportingEndAge;

            set
            {
                _stopSupportingEndAge = value;

                DisplayedStopSupportingEndAge = GetYearOldFormattedText(value);
                // Warns when the stop age is not above the user's current age, e.g. a stop age of
                // 30 for a 35-year-old. Reading UserAge here means the constructor's default
                // mapping already needs AppData.Instance.User to be available.
                StopSupportingAgeWarning = value <= UserAge;

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        public long MonthlyLoanCost
        {
            get => _monthlyLoanCost;

            set
            {
                _monthlyLoanCost = value;
                DisplayedMonthlyLoanCost = GetCurrencyFormattedText(value);

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        public int MonthlyLoanEndAge
        {
            get => _monthlyLoanEndAge;

            set
            {
                _monthlyLoanEndAge = value;
                // Uses the years template rather than the years-old one, so this answer counts
                // years from now, and UnplannedCalculation subtracts UnplannedYears from it.
                DisplayedMonthlyLoanEndAge = string.Format(AppResources.YearsTemplate, value);

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        /// <summary>
        /// Years from now until the unplanned event; both the loan clamp and the support clamp
        /// subtract it.
        /// </summary>
        public int UnplannedYears
        {
            get => _unplannedYears;

            set
            {
                _unplannedYears = value;
                DisplayedUnplannedYears = string.Format(AppResources.YearsTemplate, value);

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        public long InflationRates
        {
            get => _inflationRates;

            set
            {
                _inflationRates = value;
                // Passes the whole percentage, e.g. 4, straight into the percent template.
                DisplayedInflationRates = GetPercentFormattedText(value);

                DisplayedUnplannedYearsAnalytics = GetUnplannedYearsAnalyticText();
            }
        }

        /// <summary>
        /// DefaultLifeStyleExpenses seeds MonthlyLifestyleExpenses when no saved data exists;
        /// MinumumStopSupportingAge likewise seeds StopSupportingAge.
        /// </summary>
        public long MaximumLifeStyleExpenses { get; } = 15000;
        public long DefaultLifeStyleExpenses { get; } = 5000;

        public long MaximumAge { get; } = 100;
        public long MaximumMonthlyLoanAge { get; } = 35;
        public long MaximumUnplannedYears { get; } = 99;
        public long MaximumLoanCost { get; } = 10000;
        public long MaximumPercent { get; } = 15;
        public long MaximumFamilyMonthlyLifestyle { get; } = 15000;
        public long DefaultOtherMonthlyInstallementCommittment { get; } = 3000;
        public int MinumumStopSupportingAge { get; } = 25;
        public string Title { get; } = AppResources.MyIncomeProtection;

        public string MyMonthlyLifestyleTitle { get; } = AppResources.MyMonthlyLifestyleExpenses;
        public string MyFamilyMonthlyLifestyleTitle { get; } = AppResources.MyFamilyMonthlyLifestyleExpenses;
        public string StopSupportingAgeTitle { get; } = AppResources.IWillStopSupportingMyFamilyWhenIWillBe;
        public string MyMonthlyLoanCostTitle { get; } = AppResources.MyMonthlyLoanCost;
        public string MyMonthlyLoanEndAgeTitle { get; } = AppResources.MyMonthlyLoanWillEndIn;
        public string MyExpenseEvolutionTitle { get; } = AppResources.MyExpenseEvolution;
        public string InflationRateTitle { get; } = AppResources.InflationRates;
        public string MedicalCheckTitle { get; } = AppResources.FrequencyOfMedicalCheckup;
        public string FamilyCriticalIllnessTitle { get; } = AppResources.MyParentSiblingsHadAnyCriticalIllness;
        public string ConcernedCriticalIllnessTitle { get; } = AppResources.IAmVeryConcernedAboutHavingCritialIllness;
        public string ProtectedFeelingOfDiseaseTitle { get; } = AppResources.IFeelWellProtectedIfIHaveADisease;
        public string ProtectedFeelingOfAccidentTitle { get; } = AppResources.IFeelWellProtectedIfIHaveAnAccident;
        public string UnplannedYearsTitle { get; } = "Unplanned event happens in";
        public string SaveButtonTitle { get; } = AppResources.Save;
        public string Never { get; } = AppResources.Never;
        public string Alot { get; } = AppResources.Alot;
        public string Always { get; } = AppResources.Always;
        public string Often { get; } = AppResources.Often;
        public string Yearly { get; } = AppResources.Yearly;
        public string No { get; } = AppResources.No;
        public string Yes { get; } = AppResources.Yes;
        public string NotConcerned { get; } = AppResources.NotConcerned;
        public string VeryConcerned { get; } = AppResources.VeryConcerned;
        public long MinimumScore { get; } = -100;
        public long MaximumScore { get; } = 100;

        /// <summary>
        /// MvvmLight's Set stores the value and raises PropertyChanged only when it differs from
        /// the current one.
        /// </summary>
        public string DisplayedMonthlyLifeStyleExpenses
        {
            get => _displayedMonthlyLifeStyleExpenses;

            set => Set(() => DisplayedMonthlyLifeStyleExpenses, ref _displayedMonthlyLifeStyleExpenses, value);
        }

        public string DisplayedFamilyMonthlyLifeStyleExpenses
        {
            get => _displayedFamilyMonthlyLifeStyleExpenses;

            set => Set(() => DisplayedFamilyMonthlyLifeStyleExpenses, ref _displayedFamilyMonthlyLifeStyleExpenses, value);
        }

        public string DisplayedStopSupportingEndAge
        {
            get => _displayedStopSupportingEndAge;

            set => Set(() => DisplayedStopSupportingEndAge, ref _displayedStopSupportingEndAge, value);
        }

        public string DisplayedMonthlyLoanCost
        {
            get => _displayedMonthlyLoanCost;

            set => Set(() => DisplayedMonthlyLoanCost, ref _displayedMonthlyLoanCost, value);
        }

        public string DisplayedMonthlyLoanEndAge
        {
            get => _displayedMonthlyLoanEndAge;

            set => Set(() => DisplayedMonthlyLoanEndAge, ref _displayedMonthlyLoanEndAge, value);
        }

        public string DisplayedUnplannedYears
        {
            get => _displayedUnplannedYears;

            set => Set(() => DisplayedUnplannedYears, ref _displayedUnplannedYears, value);
        }

        public string DisplayedUnplannedYearsAnalytics
        {
            get => _displayedUnplannedYearsAnalytics;

            set => Set(() => DisplayedUnplannedYearsAnalytics, ref _displayedUnplannedYearsAnalytics, value);
        }

        public string DisplayedInflationRates
        {
            get => _displayedInflationRates;

            set => Set(() => DisplayedInflationRates, ref _displayedInflationRates, value);
        }

        public bool MonthlyLifestyleExpensesWarning
        {
            get => monthlyLifestyleExpensesWarning;

            set => base.Set(() => MonthlyLifestyleExpensesWarning, ref monthlyLifestyleExpensesWarning, value);
        }

        public bool FamilyMonthlyLifestyleExpensesWarning
        {
            get => familyMonthlyLifestyleExpensesWarning;

            set => base.Set(() => FamilyMonthlyLifestyleExpensesWarning, ref familyMonthlyLifestyleExpensesWarning, value);
        }

        public bool StopSupportingAgeWarning
        {
            get => stopSupportingAgeWarning;

            set => base.Set(() => StopSupportingAgeWarning, ref stopSupportingAgeWarning, value);
        }

        public bool MonthlyLoanCostWarning
        {
            get => monthlyLoanCostWarning;

            set => base.Set(() => MonthlyLoanCostWarning, ref monthlyLoanCostWarning, value);
        }

        public bool MonthlyLoanEndAgeWarning
        {
            get => monthlyLoanEndAgeWarning;

            set => base.Set(() => MonthlyLoanEndAgeWarning, ref monthlyLoanEndAgeWarning, value);
        }

        /// <summary>
        /// Fills defaults at once, so every display string and the analytics sentence exist before
        /// any saved data arrives.
        /// </summary>
        public KYCMyIncomeProtectionViewModel()
        {
            MapSavingData();
        }

        protected override void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            // The base call stores the new object first, so FutureNeeds is current before the
            // answers are remapped. A null object, or one with no IncomeProtection, resets every
            // answer to its default.
            base.OnFutureNeedsUpdated(futureNeeds);
            MapSavingData(futureNeeds?.IncomeProtection);
        }

        /// <summary>
        /// Each assignment goes through a public setter, so the analytics text is rebuilt seven
        /// times from partly updated values. Only the last rebuild, after InflationRates, reflects
        /// the full set of answers.
        /// </summary>
        void MapSavingData(IncomeProtection incomeProtection = null)
        {
            if (incomeProtection != null)
            {
                MonthlyLifestyleExpenses = (long)incomeProtection.MyMonthlyExpenses;
                FamilyMonthlyLifestyleExpenses = (long)incomeProtection.MyFamilyMonthlyExpenses;
                StopSupportingAge = incomeProtection.YearNotNeedSupport;
                MonthlyLoanCost = (long)incomeProtection.MonthlyLoanCost;
                MonthlyLoanEndAge = incomeProtection.EndOfMonthlyLoan;
                UnplannedYears = incomeProtection.UnplannedEventYears;
                // Converts the stored fraction to a whole percentage by rounding: 0.04 becomes 4,
                // and any fractional part of a percent is lost.
                InflationRates = Convert.ToInt32(incomeProtection.InflationRates * 100);
            }
            else
            {
                MonthlyLifestyleExpenses = DefaultLifeStyleExpenses;
                // Without saved data, only the lifestyle amount and the stop age get non-zero
                // values; with family support and loan cost at 0, the projected amount starts at
                // 0.
                FamilyMonthlyLifestyleExpenses = 0;
                StopSupportingAge = MinumumStopSupportingAge;
                MonthlyLoanCost = 0;
                MonthlyLoanEndAge = 0;
                UnplannedYears = 0;
                InflationRates = 0;
            }
        }

        public void SaveIncomeProtection()
        {
            // New objects are built from the current FutureNeeds and its IncomeProtection and then
            // overwritten with the answers. FutureNeeds must already be set, since its
            // IncomeProtection is read here. Inflation is reversed on the way out: (double)4 / 100
            // gives 0.04.
            var newFutureNeeds = new FutureNeeds(FutureNeeds)
            {
                IncomeProtection = new IncomeProtection(FutureNeeds.IncomeProtection)
                {
                    MyMonthlyExpenses = (ulong)MonthlyLifestyleExpenses,
                    MyFamilyMonthlyExpenses = (ulong)FamilyMonthlyLifestyleExpenses,
                    YearNotNeedSupport = StopSupportingAge,
                    MonthlyLoanCost = (ulong)MonthlyLoanCost,
                    EndOfMonthlyLoan = MonthlyLoanEndAge,
                    UnplannedEventYears = UnplannedYears,
                    InflationRates = (double)InflationRates / 100
                }
            };

            // The current object takes the edited IncomeProtection before the save command starts,
            // so this view model's FutureNeeds already carries the answers.
            FutureNeeds.IncomeProtection = newFutureNeeds.IncomeProtection;
            SaveFutureNeeds(newFutureNeeds);
        }

        /// <summary>
        /// The sentence template is fixed English text; only the amount passes through the
        /// localized PremiumFormat and number formatting.
        /// </summary>
        public string GetUnplannedYearsAnalyticText()
        {
            var unplannedCalculation = UnplannedCalculation();

            return string.Format("If an unplanned event happens in {0} years, I will need to have saved {1} to protect my family",
                UnplannedYears,
                string.Format(AppResources.PremiumFormat, NumberUtils.GetLocalizedNumber(unplannedCalculation)));
        }

        /// <summary>
        /// Returns the amount needed if the event happens UnplannedYears from now: remaining loan
        /// payments plus inflated family support, with no discounting. It reads UserAge, and with
        /// it the app-wide user's birth date.
        /// </summary>
        public double UnplannedCalculation()
        {
            var loan = MonthlyLoanCost;
            var loanEnd = MonthlyLoanEndAge;
            var unplannedEvent = UnplannedYears;
            int loanDuration = 0;
            // Counts loan years left after the event, clamped at 0. Example: a loan ending in 10
            // years, an event in 3 and 1,000 a month give 7 × 1,000 × 12 = 84,000. With the event
            // in 12 years, the loan adds nothing.
            if ((loanEnd - unplannedEvent) > 0)
            {
                loanDuration = loanEnd - unplannedEvent;
            }

            var unplannedLoanCalculation = loanDuration * loan * 12;

            // Example: stop age 60, user aged 35, event in 5 years leaves 60 − 35 − 5 = 20 years
            // of support.
            int expenseYears = 0;
            var cessation = StopSupportingAge;
            var familySupport = FamilyMonthlyLifestyleExpenses;
            // The same clamp applies to support years. If the stop age is at or before the user's
            // age at the event, family support adds 0 and the total is only the remaining loan.
            if ((cessation - UserAge - unplannedEvent) > 0)
            {
                expenseYears = (int)(cessation - UserAge - unplannedEvent);
            }

            var inflation = InflationRates;
            // Projected family support is yearly support times the years left, scaled by (1 +
            // inflation percentage divided by 100) raised to the years left. Example: 2,000 a month,
            // 20 years left, 4 % gives 24,000 × 20 × 1.04^20 ≈ 1,052,000. The
            // inflation rate compounds once per year.
            double unplannedExpensesCalculation = (familySupport * 12d) * expenseYears * Math.Pow(1 + (inflation / 100d), expenseYears);
            // Adds the long loan total to the double support total; the double result goes to the
            // currency formatter in GetUnplannedYearsAnalyticText.
            var unplannedTotal = unplannedLoanCalculation + unplannedExpensesCalculation;

            return unplannedTotal;
        }
    }
}
