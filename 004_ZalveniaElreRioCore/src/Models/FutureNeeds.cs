/*
 * Holds a person's future-needs profile as one aggregate of per-goal sections, serialized with
 * Newtonsoft.Json under camelCase keys except "Health". The Savings, Retirement and
 * IncomeProtection sections store amounts and counts as integer types and rates as doubles. The
 * DTO classes elsewhere in this document build these models with parameterless constructors and
 * object initializers, after converting their double inputs. Each class here also has a copy
 * constructor that takes a non-null source and copies every property.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Sections may be null: the DTO conversion leaves a section null when its JSON key was absent,
    /// so readers must check each one before use.
    /// </summary>
    public class FutureNeeds
    {
        [JsonProperty("savings")]
        public Savings Savings { get; set; }

        [JsonProperty("retirement")]
        public Retirement Retirement { get; set; }

        [JsonProperty("incomeProtection")]
        public IncomeProtection IncomeProtection { get; set; }

        [JsonProperty("bigInvestmentPlan")]
        public BigInvestmentPlan BigInvestmentPlan { get; set; }

        /// <summary>
        /// Serialization writes this key capitalized, unlike the camelCase keys of the other
        /// sections.
        /// </summary>
        [JsonProperty("Health")]
        public Health Health { get; set; }

        public FutureNeeds()
        {
        }

        /// <summary>
        /// Copies references, not contents: the new instance shares the same section objects with
        /// futureNeeds, so editing copy.Savings.CurrentSavings also changes the source. Passing
        /// null throws NullReferenceException at the first property read.
        /// </summary>
        public FutureNeeds(FutureNeeds futureNeeds)
        {
            this.Savings = futureNeeds.Savings;
            this.Retirement = futureNeeds.Retirement;
            this.IncomeProtection = futureNeeds.IncomeProtection;
            this.BigInvestmentPlan = futureNeeds.BigInvestmentPlan;
            this.Health = futureNeeds.Health;
        }
    }

    public class Savings
    {
        /// <summary>
        /// Unsigned, so it holds no negative values; SavingDTO fills it through a truncating cast,
        /// e.g. 52000.75 becomes 52000.
        /// </summary>
        [JsonProperty("myYearlyIncome")]
        public ulong MyYearlyIncome { get; set; }

        [JsonProperty("savingPercentForYearlyIncome")]
        public double SavingPercentForYearlyIncome { get; set; }

        [JsonProperty("currentSavings")]
        public long CurrentSavings { get; set; }

        [JsonProperty("otherSavings")]
        public long OtherSavings { get; set; }

        [JsonProperty("timeSavings")]
        public long TimeSavings { get; set; }

        [JsonProperty("monthlyIncome")]
        public ulong MonthlyIncome { get; set; }

        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        /// <summary>
        /// All eight properties are value types, so the copy is fully independent of the source;
        /// savings must not be null.
        /// </summary>
        public Savings(Savings savings)
        {
            this.MyYearlyIncome = savings.MyYearlyIncome;
            this.SavingPercentForYearlyIncome = savings.SavingPercentForYearlyIncome;
            this.CurrentSavings = savings.CurrentSavings;
            this.OtherSavings = savings.OtherSavings;
            this.TimeSavings = savings.TimeSavings;
            this.MonthlyIncome = savings.MonthlyIncome;
            this.InvestmentRates = savings.InvestmentRates;
            this.InflationRates = savings.InflationRates;
        }

        /// <summary>
        /// Needed by the object initializer in SavingDTO.GetModel, which creates the model before
        /// setting its properties.
        /// </summary>
        public Savings()
        {
        }
    }

    public class Retirement
    {
        /// <summary>
        /// Declared long, but RetirementDTO fills it and StartSavingIn through an int cast, so
        /// values set that way always lie within the int range.
        /// </summary>
        [JsonProperty("yearRetirement")]
        public long YearRetirement { get; set; }

        [JsonProperty("timeReceivedIncome")]
        public ulong TimeReceivedIncome { get; set; }

        [JsonProperty("receiveEveryMonth")]
        public ulong ReceiveEveryMonth { get; set; }

        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        [JsonProperty("startSavingIn")]
        public long StartSavingIn { get; set; }

        /// <summary>
        /// Copies all six value-typed properties, giving an instance independent of retirement,
        /// which must not be null.
        /// </summary>
        public Retirement(Retirement retirement)
        {
            YearRetirement = retirement.YearRetirement;
            TimeReceivedIncome = retirement.TimeReceivedIncome;
            ReceiveEveryMonth = retirement.ReceiveEveryMonth;
            InvestmentRates = retirement.InvestmentRates;
            InflationRates = retirement.InflationRates;
            StartSavingIn = retirement.StartSavingIn;
        }

        public Retirement()
        {
        }
    }

    public class IncomeProtection
    {
        [JsonProperty("myMonthlyExpenses")]
        public ulong MyMonthlyExpenses { get; set; }

        [JsonProperty("myFamilyMonthlyExpenses")]
        public ulong MyFamilyMonthlyExpenses { get; set; }

        [JsonProperty("yearNotNeedSupport")]
        public int YearNotNeedSupport { get; set; }

        [JsonProperty("monthlyLoanCost")]
        public ulong MonthlyLoanCost { get; set; }

        [JsonProperty("endOfMonthlyLoan")]
        public int EndOfMonthlyLoan { get; set; }

        [JsonProperty("otherInstallmentCommitment")]
        public long OtherInstallmentCommitment { get; set; }

        [JsonProperty("endOfOtherInstallmentCommitment")]
        public long EndOfOtherInstallmentCommitment { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        /// <summary>
        /// The JSON key "unplannedEventHappen" differs from the property name; renaming the
        /// property keeps the mapping only while the attribute string stays.
        /// </summary>
        [JsonProperty("unplannedEventHappen")]
        public int UnplannedEventYears { get; set; }

        /// <summary>
        /// Copies all nine value-typed properties, so the new instance is independent of the
        /// source.
        /// </summary>
        public IncomeProtection(IncomeProtection incomeProtection)
        {
            MyMonthlyExpenses = incomeProtection.MyMonthlyExpenses;
            MyFamilyMonthlyExpenses = incomeProtection.MyFamilyMonthlyExpenses;
            YearNotNeedSupport = incomeProtection.YearNotNeedSupport;
            MonthlyLoanCost = incomeProtection.MonthlyLoanCost;
            EndOfMonthlyLoan = incomeProtection.EndOfMonthlyLoan;
            OtherInstallmentCommitment = incomeProtection.OtherInstallmentCommitment;
            EndOfOtherInstallmentCommitment = incomeProtection.EndOfOtherInstallmentCommitment;
            InflationRates = incomeProtection.InflationRates;
            UnplannedEventYears = incomeProtection.UnplannedEventYears;
        }

        public IncomeProtection()
        {
        }
    }
}
