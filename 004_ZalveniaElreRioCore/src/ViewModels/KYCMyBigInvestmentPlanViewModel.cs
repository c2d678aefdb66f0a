/*
 * Lets the user edit a big-investment plan and see, live, how much must be saved each month. Six
 * numeric inputs each have a setter that stores the value, refreshes its display text, and
 * recomputes the monthly-savings sentence from all six current values; four of them also raise a
 * warning when the value is zero. MapSavingData fills the inputs from a stored plan or resets them
 * to zero. SaveBugInvestmentPlan writes them back, turning whole-number percentages into
 * fractions.
 */
using System;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class KYCMyBigInvestmentPlanViewModel : KYCMyNeedsViewModel
    {
        #region Public Properties

        public string Title { get; } = AppResources.MyBigInvestmentPlan;
        public string InflationRateTitle { get; } = AppResources.InflationRates;
        public string InvestmentRateTitle { get; } = AppResources.InvestmentRates;
        public string SaveButtonTitle { get; } = AppResources.Save;

        public string FinanceSpecialProjectDurationTitle { get; } =
            AppResources.IWishToFinanceASpecialProjectIn;

        public string FinanceTitle { get; } =
            AppResources.IWillNeedToFinance;

        public string CurrentSavingTitle { get; } =
            AppResources.CurrentSavingsAtDisposal;

        public string StartFinancingFromNowTitle { get; } =
            AppResources.StartingTheFinancingIn;

        #endregion

		#region Private Fields

		private const bool RemoveCompulsory = false;

        /// <summary>
        /// Zero is the value that flags a field as unset; the warning checks in the setters compare
        /// against these.
        /// </summary>
        private readonly int DefaultFinanceSpecialProjectDuration = 0;
        private readonly int DefaultFinanceAmount = 0;
        private readonly int DefaultCurrentSavingAmount = 0;

        private long _financeSpecialProjectDuration;
        private long _finance;
        private long _currentSavings;
        private long _startFinancingFromNow;
        /// <summary>
        /// Rates are held as whole percents, so 5 means 5%; MapSavingData and SaveBugInvestmentPlan
        /// convert to and from the stored fraction.
        /// </summary>
        private long _investmentRates;
        private long _inflationRates;

        private string _displayedFinanceSpecialProjectDuration;
        private string _displayedFinance;
        private string _displayedCurrentSaving;
        private string _displayedStartFinancingFromNow;
        private string _displayedEveryMonthSavedAmount;
        private string _displayedInvestmentRates;
        private string _displayedInflationRates;
        private bool financeSpecialProjectDurationWarning = false;
        private bool financeAmountWarning = false;
        private bool currentSavingAmountWarning = false;
        private bool startFinanceYearWarning = false;
        #endregion

        #region Public Properties

        /// <summary>
        /// The input properties raise no change notification themselves. Only the Displayed and
        /// Warning properties they update do, through Set, which notifies only when the value
        /// actually changes.
        /// </summary>
        public long FinanceSpecialProjectDuration
        {
            get => _financeSpecialProjectDuration;
            set
            {
                _financeSpecialProjectDuration = value;
                DisplayedFinanceSpecialProjectDuration = GetYearFormattedText(value);
                // Reads all six properties as they are at this moment, so during MapSavingData the
                // inputs not yet assigned still hold their previous values.
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
                // A duration of 0 turns the warning on, and any other value turns it off.
                FinanceSpecialProjectDurationWarning = value == DefaultFinanceSpecialProjectDuration;
            }
        }

        public long Finance
        {
            get => _finance;
            set
            {
                _finance = value;
                DisplayedFinance = GetCurrencyFormattedText(value);
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
                FinanceAmountWarning = value == DefaultFinanceAmount;
            }
        }

        public long CurrentSavings
        {
            get => _currentSavings;
            set
            {
                _currentSavings = value;
                DisplayedCurrentSaving = GetCurrencyFormattedText(value);
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
                CurrentSavingAmountWarning = value == DefaultCurrentSavingAmount;
            }
        }

        /// <summary>
        /// Years from now until financing starts; the monthly text subtracts this from the
        /// duration.
        /// </summary>
        public long StartFinancingFromNow
        {
            get => _startFinancingFromNow;
            set
            {
                _startFinancingFromNow = value;
                DisplayedStartFinancingFromNow = GetYearFormattedText(value);
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
                StartFinanceYearWarning = value == 0;
            }
        }

        /// <summary>
        /// There is no warning flag here, so a rate of 0 is accepted without one.
        /// </summary>
        public long InvestmentRates
        {
            get => _investmentRates;
            set
            {
                _investmentRates = value;
                DisplayedInvestmentRates = GetPercentFormattedText(value);
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
            }
        }

        public long InflationRates
        {
            get => _inflationRates;
            set
            {
                _inflationRates = value;
                DisplayedInflationRates = GetPercentFormattedText(value);
                DisplayedEveryMonthSavedAmount = GetEveryMonthSavedAmountText(FinanceSpecialProjectDuration, Finance,
                    CurrentSavings, StartFinancingFromNow, InvestmentRates, InflationRates);
            }
        }

        /// <summary>
        /// Upper bounds exposed to the view: 50 years, 300000 in amount, 8 years before financing
        /// starts, and 15 percent. The setters here do not clamp to them.
        /// </summary>
        public long MaximumFinanceDuration { get; } = 50;
        public long MaximumAmount { get; } = 300000;
        public long MaximumYearsFromNow { get; } = 8;
        public long MaximumPercent { get; } = 15;

        /// <summary>
        /// Text versions of the inputs for the view, set only by the input setters.
        /// </summary>
        public string DisplayedFinanceSpecialProjectDuration
        {
            get => _displayedFinanceSpecialProjectDuration;
            set => Set(() => DisplayedFinanceSpecialProjectDuration, ref _displayedFinanceSpecialProjectDuration,
                value);
        }

        public string DisplayedFinance
        {
            get => _displayedFinance;
            set => Set(() => DisplayedFinance, ref _displayedFinance, value);
        }

        public string DisplayedCurrentSaving
        {
            get => _displayedCurrentSaving;
            set => Set(() => DisplayedCurrentSaving, ref _displayedCurrentSaving, value);
        }

        public string DisplayedStartFinancingFromNow
        {
            get => _displayedStartFinancingFromNow;
            set => Set(() => DisplayedStartFinancingFromNow, ref _displayedStartFinancingFromNow, value);
        }

        public string DisplayedEveryMonthSavedAmount
        {
            get => _displayedEveryMonthSavedAmount;
            set => Set(() => DisplayedEveryMonthSavedAmount, ref _displayedEveryMonthSavedAmount, value);
        }

        public string DisplayedInvestmentRates
        {
            get => _displayedInvestmentRates;
            set => Set(() => DisplayedInvestmentRates, ref _displayedInvestmentRates, value);
        }

        public string DisplayedInflationRates
        {
            get => _displayedInflationRates;
            set => Set(() => DisplayedInflationRates, ref _displayedInflationRates, value);
        }

        /// <summary>
        /// True while the matching input is 0; set only by that input's setter.
        /// </summary>
        public bool FinanceSpecialProjectDurationWarning
        {
            get => financeSpecialProjectDurationWarning;
            set => Set(() => FinanceSpecialProjectDurationWarning, ref financeSpecialProjectDurationWarning, value);
        }

        public bool FinanceAmountWarning
        {
            get => financeAmountWarning;
            set => Set(() => FinanceAmountWarning, ref financeAmountWarning, value);
        }

        public bool CurrentSavingAmountWarning
        {
            get => currentSavingAmountWarning;
            set => Set(() => CurrentSavingAmountWarning, ref currentSavingAmountWarning, value);
        }

        public bool StartFinanceYearWarning
        {
            get => startFinanceYearWarning;
            set => Set(() => StartFinanceYearWarning, ref startFinanceYearWarning, value);
        }
        #endregion

        #region Public Methods

        public KYCMyBigInvestmentPlanViewModel()
        {
            // Runs every setter with 0, so all display strings, the monthly-savings text and the
            // four warnings (now true) are filled from the start.
            MapSavingData(null);
        }

        /// <summary>
        /// Calls the base first, then refreshes the inputs; a null FutureNeeds and a missing plan
        /// both reset every input to 0.
        /// </summary>
        protected override void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            base.OnFutureNeedsUpdated(futureNeeds);
            MapSavingData(futureNeeds?.BigInvestmentPlan);
        }

        private void MapSavingData(BigInvestmentPlan bigInvestmentPlan)
        {
            if (bigInvestmentPlan != null)
            {
                // Assignments go through the setters, so the monthly text is recomputed six times,
                // and only the last pass, after InflationRates, sees every new value.
                FinanceSpecialProjectDuration = bigInvestmentPlan.FinanceSpecialProject;
                Finance = bigInvestmentPlan.FinanceCapital;
                CurrentSavings = (long)bigInvestmentPlan.CurrentSavings;
                StartFinancingFromNow = bigInvestmentPlan.StartingFinancing;
                // The stored fraction becomes a whole percent rounded to the nearest integer:
                // 0.052 * 100 gives 5.2, kept as 5, which saves back as 0.05, so any fraction of a
                // percent is lost on a round trip.
                InvestmentRates = Convert.ToInt32(bigInvestmentPlan.InvestmentRates * 100);
                InflationRates = Convert.ToInt32(bigInvestmentPlan.InflationRates * 100);
            }
            else
            {
                FinanceSpecialProjectDuration = 0;
                Finance = 0;
                CurrentSavings = 0;
                StartFinancingFromNow = 0;
                InvestmentRates = 0;
                InflationRates = 0;
            }
        }

        private string GetEveryMonthSavedAmountText(long financeSpecialProjectDuration, long finance, long currentSaving,
            long startFinancingFromNow, long investmentRates, long inflationRates)
        {
            // Hands the six raw values to the calculation, with rates still as whole percents, and
            // casts the result to long before formatting it as currency.
            var everyMonthSavedAmount =
                (long) KYCBigInvestmentCalculation.GetEveryMonthSavedAmount(financeSpecialProjectDuration, finance,
                    currentSaving, startFinancingFromNow, investmentRates, inflationRates);
            var displayValue = GetCurrencyFormattedText(everyMonthSavedAmount);
            var displayFinanceValue = GetCurrencyFormattedText(finance);

            // Passes, in order, the monthly amount, the years of saving, the financed amount and
            // the full duration. With a duration of 10 and a start of 2, the years of saving are
            // 10 - 2 = 8.
            return string.Format(AppResources.EveryMonthSavedAmountForYears, displayValue,
                financeSpecialProjectDuration - startFinancingFromNow, displayFinanceValue,
                financeSpecialProjectDuration);
        }

        public void SaveBugInvestmentPlan()
        {
            // Builds new FutureNeeds and BigInvestmentPlan objects from the current ones through
            // their constructors, then overrides the plan's fields with the edited inputs. Rates
            // go back to fractions, e.g. 5 / 100d = 0.05. FutureNeeds must not be null here, since
            // its plan is read.
            var futureNeeds = new FutureNeeds(FutureNeeds)
            {
                BigInvestmentPlan = new BigInvestmentPlan(FutureNeeds.BigInvestmentPlan)
                {
                    FinanceSpecialProject = FinanceSpecialProjectDuration,
                    FinanceCapital = Finance,
                    CurrentSavings = (ulong)CurrentSavings,
                    StartingFinancing = StartFinancingFromNow,
                    InvestmentRates = InvestmentRates / 100d,
                    InflationRates = InflationRates / 100d
                }
            };

            // Also puts the new plan on the current FutureNeeds object, so it holds the edited
            // plan as well as the copy handed to SaveFutureNeeds.
            FutureNeeds.BigInvestmentPlan = futureNeeds.BigInvestmentPlan;
            SaveFutureNeeds(futureNeeds);
        }

        #endregion
    }
}
