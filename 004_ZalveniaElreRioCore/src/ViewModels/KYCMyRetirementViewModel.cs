/*
 * Backs a retirement-planning page: it loads a retirement record into whole-number inputs, keeps
 * derived amounts, display strings and warning flags current as each input changes, and writes the
 * inputs back as a new record. Setting any income, duration or rate input recomputes
 * TotalSavedAmount through KYCRetirementCalculation, and that setter in turn recomputes
 * MonthlySavedAmount from SavingDuration, so one assignment refreshes the whole chain. Only the
 * display strings and warning flags go through Set; the numeric inputs assign their fields
 * directly. Rates are held as whole percentages and converted to and from fractions when loading
 * and saving.
 */
using System;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class KYCMyRetirementViewModel : KYCMyNeedsViewModel
    {
        //Page properties
        public string Title { get; } = AppResources.MyRetirement;
        public string RetireAtTitle { get; } = AppResources.IWishToRetireAt;
        public string ReceiveAnIncomeTitle { get; } = AppResources.IWishToReceiveAnIncomeFor;
        public string ReceiveEveryMonthTitle { get; } = AppResources.IWishToReceiveEveryMonth;
        public string InvestmentRateTitle { get; } = AppResources.InvestmentRates;
        public string InflationRateTitle { get; } = AppResources.InflationRates;
        public string StartSavingTitle { get; } = AppResources.StartingSavingIn;
        public string SaveButtonTitle { get; } = AppResources.Save;
        /// <summary>
        /// Fixed upper limits exposed for binding; nothing in this class clamps the inputs against
        /// them.
        /// </summary>
        public long MaxRetireDuration { get; } = 90;
        public long MaxIncomeReceiveDuration { get; } = 60;
        public long MaxAmountCanReceive { get; } = 45000;
        public long MaxPercentage { get; } = 15;
        public long MaxStartSavingDuration { get; } = 10;

        /// <summary>
        /// Compared with ReceiveIncomeDuration to raise ReceiveIncomeDurationWarning.
        /// </summary>
        private readonly long DefaultMonthlyIncomeDuration;

        private readonly long DefaultMonthlyReceiveIncomeAmount;

        /// <summary>
        /// Full years since the user's date of birth, computed on first read and cached in
        /// _userAge.
        /// </summary>
        private long UserAge
        {
            get
            {
                // Zero doubles as the "not yet computed" marker, so a user under one year old is
                // recomputed on every read.
                if (_userAge == 0)
                {
                    var dateOfBirth = AppData.Instance.User.DOB;
                    var span = DateTime.Now - dateOfBirth;
                    // Adding the elapsed span to the default DateTime, which starts in year 1,
                    // turns it into a date whose year minus one is the number of whole years
                    // elapsed; a span just short of 35 years lands in year 35 and gives 34.
                    var age = (new DateTime() + span).Year - 1;
                    _userAge = age;
                }

                return _userAge;
            }
        }

        private long _userAge;
        private long _retireAtAge;
        private long _receiveIncomeDuration;
        private long _receiveEveryMonthAmount;
        private long _totalSavedAmount;
        private long _investmentRates;
        private long _inflationRates;
        private long _monthlySavedAmount;
        private long _startSavingInYear;
        private string _displayedRetireAtAge;
        private string _displayedReceiveIncomeDuration;
        private string _displayedReceiveEveryMonthAmount;
        private string _displayedSavedAmountAtAge;
        private string _displayedInvestmentRates;
        private string _displayedInflationRates;
        private string _displayedEveryMonthSavedAmount;
        private string _displayedStartSavingInYear;

        public long RetireAtAge
        {
            get { return _retireAtAge; }
            set
            {
                _retireAtAge = value;
                DisplayedRetireAtAge = GetYearOldFormattedText(value);
                // The total does not take the age as an argument, but reassigning it refreshes the
                // "saved by age" text and the monthly amount, which depends on SavingDuration and
                // so on RetireAtAge.
                TotalSavedAmount = KYCRetirementCalculation.GetTotalSavedRetirement(ReceiveIncomeDuration,
                    ReceiveEveryMonthAmount,
                    InvestmentRates,
                    InflationRates);
                // Warns when the chosen retirement age is not above the user's current age.
                RetireAtWarning = value <= UserAge;
            }
        }
        public long ReceiveIncomeDuration
        {
            get { return _receiveIncomeDuration; }
            set
            {
                _receiveIncomeDuration = value;
                DisplayedReceiveIncomeDuration = GetYearFormattedText(value);
                TotalSavedAmount = KYCRetirementCalculation.GetTotalSavedRetirement(ReceiveIncomeDuration,
                    ReceiveEveryMonthAmount,
                    InvestmentRates,
                    InflationRates);

                // The warning is recomputed on every assignment, so it clears as soon as the value
                // moves off DefaultMonthlyIncomeDuration.
                ReceiveIncomeDurationWarning = value == DefaultMonthlyIncomeDuration;
            }
        }
        public long ReceiveEveryMonthAmount
        {
            get { return _receiveEveryMonthAmount; }
            set
            {
                _receiveEveryMonthAmount = value;
                DisplayedReceiveEveryMonthAmount = GetCurrencyFormattedText(value);
                TotalSavedAmount = KYCRetirementCalculation.GetTotalSavedRetirement(ReceiveIncomeDuration,
                    ReceiveEveryMonthAmount,
                    InvestmentRates,
                    InflationRates);

                MonthlyReceivedAmountWarning = value == DefaultMonthlyReceiveIncomeAmount;
            }
        }
        /// <summary>
        /// End of the chain for the income and rate inputs; each assignment rebuilds its display
        /// text and recomputes the monthly saving over the current SavingDuration.
        /// </summary>
        public long TotalSavedAmount
        {
            get { return _totalSavedAmount; }
            set
            {
                _totalSavedAmount = value;
                // Reads RetireAtAge at this moment, so the text reflects whatever age is set when
                // the total last changed.
                DisplayedSavedAmountAtAge = GetSavedAmountAtAgeText(RetireAtAge, value);
                MonthlySavedAmount = KYCRetirementCalculation.GetMonthlySavedRetirement(value,
                    SavingDuration,
                    InvestmentRates,
                    InflationRates);
            }
        }
        public long InvestmentRates
        {
            get { return _investmentRates; }
            set
            {
                _investmentRates = value;
                DisplayedInvestmentRates = GetPercentFormattedText(value);
                TotalSavedAmount = KYCRetirementCalculation.GetTotalSavedRetirement(ReceiveIncomeDuration,
                    ReceiveEveryMonthAmount,
                    InvestmentRates,
                    InflationRates);
            }
        }
        public long InflationRates
        {
            get { return _inflationRates; }
            set
            {
                _inflationRates = value;
                DisplayedInflationRates = GetPercentFormattedText(value);
                TotalSavedAmount = KYCRetirementCalculation.GetTotalSavedRetirement(ReceiveIncomeDuration,
                    ReceiveEveryMonthAmount,
                    InvestmentRates,
                    InflationRates);
            }
        }
        /// <summary>
        /// The display text pairs the amount with StartSavingInYear, so the delay must already hold
        /// its new value before this is assigned.
        /// </summary>
        public long MonthlySavedAmount
        {
            get { return _monthlySavedAmount; }
            set
            {
                _monthlySavedAmount = value;
                DisplayedEveryMonthSavedAmount = GetMonthlySavedAmountText(value, StartSavingInYear);
            }
        }
        public long StartSavingInYear
        {
            get { return _startSavingInYear; }
            set
            {
                _startSavingInYear = value;
                DisplayedStartSavingInYear = GetYearFormattedText(value);
                // The total is not recomputed here because it does not depend on the delay; only
                // the saving window, and so the monthly amount, changes.
                MonthlySavedAmount = KYCRetirementCalculation.GetMonthlySavedRetirement(TotalSavedAmount,
                    SavingDuration,
                    InvestmentRates,
                    InflationRates);
            }
        }
        /// <summary>
        /// Saving length counts from the user's current age plus the chosen delay.
        /// Example: a user aged 40 retiring at 65 and starting in 5 years gives 65 - 40 - 5 = 20.
        /// The result can be zero or negative when the retirement age is not beyond the user's
        /// age plus the delay.
        /// </summary>
        public long SavingDuration => RetireAtAge - UserAge - StartSavingInYear;

        /// <summary>
        /// Each display property raises a change notification through Set, while the numeric
        /// properties that feed them do not.
        /// </summary>
        public string DisplayedRetireAtAge
        {
           get { return _displayedRetireAtAge; }
            set { Set(() => DisplayedRetireAtAge, ref _displayedRetireAtAge, value); }
        }
        public string DisplayedReceiveIncomeDuration
        {
            get { return _displayedReceiveIncomeDuration; }
            set { Set(() => DisplayedReceiveIncomeDuration, ref _displayedReceiveIncomeDuration, value); }
        }
        public string DisplayedReceiveEveryMonthAmount
        {
            get { return _displayedReceiveEveryMonthAmount; }
            set { Set(() => DisplayedReceiveEveryMonthAmount, ref _displayedReceiveEveryMonthAmount, value); }
        }
        public string DisplayedSavedAmountAtAge
        {
            get { return _displayedSavedAmountAtAge; }
            set { Set(() => DisplayedSavedAmountAtAge, ref _displayedSavedAmountAtAge, value); }
        }
        public string DisplayedInvestmentRates
        {
            get { return _displayedInvestmentRates; }
            set { Set(() => DisplayedInvestmentRates, ref _displayedInvestmentRates, value); }
        }
        public string DisplayedInflationRates
        {
            get { return _displayedInflationRates; }
            set { Set(() => DisplayedInflationRates, ref _displayedInflationRates, value); }
        }
        public string DisplayedEveryMonthSavedAmount
        {
            get { return _displayedEveryMonthSavedAmount; }
            set { Set(() => DisplayedEveryMonthSavedAmount, ref _displayedEveryMonthSavedAmount, value); }
        }
        public string DisplayedStartSavingInYear
        {
            get { return _displayedStartSavingInYear; }
            set { Set(() => DisplayedStartSavingInYear, ref _displayedStartSavingInYear, value); }
        }

        private bool retireAtWarning;

        public bool RetireAtWarning
        {
            get { return retireAtWarning; }
            set { Set(() => RetireAtWarning, ref retireAtWarning, value); }
        }

        private bool receiveIncomeDurationWarning;

        public bool ReceiveIncomeDurationWarning
        {
            get { return receiveIncomeDurationWarning; }
            set { Set(() => ReceiveIncomeDurationWarning, ref receiveIncomeDurationWarning, value); }
        }

        private bool monthlyReceivedAmountWarning;

        public bool MonthlyReceivedAmountWarning
        {
            get { return monthlyReceivedAmountWarning; }
            set { Set(() => MonthlyReceivedAmountWarning, ref monthlyReceivedAmountWarning, value); }
        }


        /// <summary>
        /// Lets the base class handle the new record first, then copies its retirement part into
        /// this page's inputs.
        /// </summary>
        protected override void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            base.OnFutureNeedsUpdated(futureNeeds);
            MapRetirementData(futureNeeds.Retirement);
        }

        /// <summary>
        /// Each assignment runs the full setter chain, so the totals are recalculated several times
        /// with partly updated inputs and are only complete after the last one.
        /// </summary>
        private void MapRetirementData(Retirement retirement)
        {
            if (retirement == null)
            {
                // Resetting through the setters also refreshes every display string and warning;
                // with an age of 0, RetireAtWarning turns on because 0 is not above the user's
                // age.
                RetireAtAge = 0;
                ReceiveIncomeDuration = 0;
                ReceiveEveryMonthAmount = 0;
                InvestmentRates = 0;
                InflationRates = 0;
                StartSavingInYear = 0;
                return;
            }

            // RetireAtAge is assigned first so every later recalculation of the total formats its
            // text with the loaded age.
            RetireAtAge = retirement.YearRetirement;
            ReceiveIncomeDuration = (long)retirement.TimeReceivedIncome;
            ReceiveEveryMonthAmount = (long)retirement.ReceiveEveryMonth;
            // Stored rates are fractions and the page works in whole percent, so 0.05 becomes 5;
            // Convert.ToInt64 rounds instead of truncating, so a product such as 0.29 * 100, which
            // is 28.999999999999996 in double arithmetic, becomes 29 rather than 28.
            InvestmentRates = Convert.ToInt64(retirement.InvestmentRates * 100);
            InflationRates = Convert.ToInt64(retirement.InflationRates * 100);
            // StartSavingInYear is assigned last, and its setter recomputes the monthly amount
            // with the final saving window.
            StartSavingInYear = retirement.StartSavingIn;
        }

        /// <summary>
        /// The format string receives the age first and the currency text second.
        /// </summary>
        private string GetSavedAmountAtAgeText(long age, long savedAmountAtAge)
        {
            var totalSavedAmountText = GetCurrencyFormattedText(savedAmountAtAge);
            return string.Format(AppResources.IWillNeedToHaveSaved, age, totalSavedAmountText);
        }

        /// <summary>
        /// Argument order here is amount first, then the year delay.
        /// </summary>
        private string GetMonthlySavedAmountText(long monthlyAmount, long year)
        {
            var totalSavedAmountText = GetCurrencyFormattedText(monthlyAmount);
            return string.Format(AppResources.IWillNeddToSaveEveryMonth, totalSavedAmountText, year);
        }

        /// <summary>
        /// Builds a new record from copies of the current FutureNeeds and its Retirement,
        /// overriding only the fields this page edits, then hands it to SaveFutureNeeds.
        /// </summary>
        public void SaveRetirement()
        {
            // Dividing by 100.0 reverses the mapping done on load, so 5 is stored as 0.05.
            var futureNeeds = new FutureNeeds(FutureNeeds)
            {
                Retirement = new Retirement(FutureNeeds.Retirement)
                {
                    InvestmentRates = InvestmentRates / 100.0,
                    InflationRates = InflationRates / 100.0,
                    YearRetirement = RetireAtAge,
                    ReceiveEveryMonth = (ulong)ReceiveEveryMonthAmount,
                    TimeReceivedIncome = (ulong)ReceiveIncomeDuration,
                    StartSavingIn = StartSavingInYear
                }
            };

            // Puts the new retirement data on the held FutureNeeds as well, so later reads in this
            // view see the saved values.
            FutureNeeds.Retirement = futureNeeds.Retirement;
            SaveFutureNeeds(futureNeeds);
        }
    }
}
