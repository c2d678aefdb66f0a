/*
 * Reads the future-needs payload in two stages: Newtonsoft.Json first fills DTO classes whose
 * numeric properties are all double except one int, so any JSON number parses, and GetModel then
 * converts each section into the integer-typed models. GetFutureNeedDTO exposes the converted
 * aggregate through Data, which calls FutureNeedDTO.GetModel, which in turn calls GetModel on each
 * present section. Every section type derives from MyNeedDTO, so all share one conversion method.
 * Fractions are dropped by truncating casts during conversion.
 */
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    /// <summary>
    /// The JSON "Data" object lands in FutureNeeds, which holds the DTO form; Data below is the
    /// converted model.
    /// </summary>
    class GetFutureNeedDTO
    {
        [JsonProperty("Data")]
        public FutureNeedDTO FutureNeeds { get; set; }

        /// <summary>
        /// Computed on every read: each access builds a new FutureNeeds, so two reads return
        /// different instances and edits to one are not seen through the next read; it is null when
        /// the payload had no Data. JsonIgnore keeps it out of serialization.
        /// </summary>
        [JsonIgnore]
        public FutureNeeds Data => FutureNeeds?.GetModel();
    }

    /// <summary>
    /// Base for each section DTO, pairing a wire shape with the model type TModel it converts to.
    /// </summary>
    abstract class MyNeedDTO<TModel>
    {
        public abstract TModel GetModel();
    }

    class FutureNeedDTO : MyNeedDTO<FutureNeeds>
    {
        [JsonProperty("savings")]
        public SavingDTO Savings { get; set; }

        [JsonProperty("retirement")]
        public RetirementDTO Retirement { get; set; }

        [JsonProperty("incomeProtection")]
        public IncomeProtectionDTO IncomeProtection { get; set; }

        [JsonProperty("bigInvestmentPlan")]
        public BigInvestmentPlanDTO BigInvestmentPlan { get; set; }

        [JsonProperty("Health")]
        public HealthDTO Health { get; set; }

        /// <summary>
        /// Each section converts only if present; a missing key leaves the DTO property null, and
        /// the ?. operator passes that null into the model instead of throwing.
        /// </summary>
        public override FutureNeeds GetModel()
        {
            return new FutureNeeds()
            {
                Savings = Savings?.GetModel(),
                Retirement = Retirement?.GetModel(),
                IncomeProtection = IncomeProtection?.GetModel(),
                BigInvestmentPlan = BigInvestmentPlan?.GetModel(),
                Health = Health?.GetModel(),
            };
        }

    }

    /// <summary>
    /// Keys match the Savings model's keys, so the same JSON shape maps onto both.
    /// </summary>
    class SavingDTO : MyNeedDTO<Savings>
    {
        [JsonProperty("myYearlyIncome")]
        public double MyYearlyIncome { get; set; }

        [JsonProperty("savingPercentForYearlyIncome")]
        public double SavingPercentForYearlyIncome { get; set; }

        [JsonProperty("currentSavings")]
        public double CurrentSavings { get; set; }

        [JsonProperty("otherSavings")]
        public double OtherSavings { get; set; }

        [JsonProperty("timeSavings")]
        public double TimeSavings { get; set; }

        [JsonProperty("monthlyIncome")]
        public double MonthlyIncome { get; set; }

        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        /// <summary>
        /// Casts truncate toward zero: MyYearlyIncome 60000.9 becomes 60000 and TimeSavings 4.6
        /// becomes 4. CurrentSavings, OtherSavings and TimeSavings pass through int before widening
        /// to the model's long properties.
        /// </summary>
        public override Savings GetModel()
        {
            return new Savings()
            {
                MyYearlyIncome = (ulong)MyYearlyIncome,
                SavingPercentForYearlyIncome = SavingPercentForYearlyIncome,
                CurrentSavings = (int)CurrentSavings,
                OtherSavings = (int)OtherSavings,
                MonthlyIncome = (ulong)MonthlyIncome,
                TimeSavings = (int)TimeSavings,
                InvestmentRates = InvestmentRates,
                InflationRates = InflationRates,
            };
        }
    }

    class RetirementDTO : MyNeedDTO<Retirement>
    {
        [JsonProperty("yearRetirement")]
        public double YearRetirement { get; set; }

        [JsonProperty("timeReceivedIncome")]
        public double TimeReceivedIncome { get; set; }

        [JsonProperty("receiveEveryMonth")]
        public double ReceiveEveryMonth { get; set; }

        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        [JsonProperty("startSavingIn")]
        public double StartSavingIn { get; set; }

        /// <summary>
        /// YearRetirement 2045.0 becomes 2045 and ReceiveEveryMonth 1500.5 becomes 1500 after the
        /// ulong cast; both rates are copied unchanged.
        /// </summary>
        public override Retirement GetModel()
        {
            return new Retirement()
            {
                YearRetirement = (int)YearRetirement,
                TimeReceivedIncome = (ulong)TimeReceivedIncome,
                ReceiveEveryMonth = (ulong)ReceiveEveryMonth,
                InvestmentRates = InvestmentRates,
                InflationRates = InflationRates,
                StartSavingIn = (int)StartSavingIn,
            };
        }
    }

    class IncomeProtectionDTO : MyNeedDTO<IncomeProtection>
    {
        [JsonProperty("myMonthlyExpenses")]
        public double MyMonthlyExpenses { get; set; }

        [JsonProperty("myFamilyMonthlyExpenses")]
        public double MyFamilyMonthlyExpenses { get; set; }

        [JsonProperty("yearNotNeedSupport")]
        public double YearNotNeedSupport { get; set; }

        [JsonProperty("monthlyLoanCost")]
        public double MonthlyLoanCost { get; set; }

        [JsonProperty("endOfMonthlyLoan")]
        public double EndOfMonthlyLoan { get; set; }

        [JsonProperty("otherInstallmentCommitment")]
        public double OtherInstallmentCommitment { get; set; }

        [JsonProperty("endOfOtherInstallmentCommitment")]
        public double EndOfOtherInstallmentCommitment { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        /// <summary>
        /// The only DTO property typed int, so it is copied to the model without a cast.
        /// </summary>
        [JsonProperty("unplannedEventHappen")]
        public int UnplannedEventYears { get; set; }

        /// <summary>
        /// Amounts go to ulong and year values to int, each truncated, e.g. MonthlyLoanCost 820.75
        /// becomes 820; OtherInstallmentCommitment and its end value pass through int before
        /// reaching the model's long properties.
        /// </summary>
        public override IncomeProtection GetModel()
        {
            return new IncomeProtection()
            {
                MyMonthlyExpenses = (ulong)MyMonthlyExpenses,
                MyFamilyMonthlyExpenses = (ulong)MyFamilyMonthlyExpenses,
                YearNotNeedSupport = (int)YearNotNeedSupport,
                MonthlyLoanCost = (ulong)MonthlyLoanCost,
                EndOfMonthlyLoan = (int)EndOfMonthlyLoan,
                OtherInstallmentCommitment = (int)OtherInstallmentCommitment,
                EndOfOtherInstallmentCommitment = (int)EndOfOtherInstallmentCommitment,
                UnplannedEventYears = UnplannedEventYears,
                InflationRates = InflationRates,
            };
        }
    }

    class BigInvestmentPlanDTO : MyNeedDTO<BigInvestmentPlan>
    {
        [JsonProperty("financeSpecialProject")]
        public double FinanceSpecialProject { get; set; }

        [JsonProperty("financeCapital")]
        public double FinanceCapital { get; set; }

        [JsonProperty("currentSavings")]
        public double CurrentSavings { get; set; }

        [JsonProperty("startingFinancing")]
        public double StartingFinancing { get; set; }

        [JsonProperty("investmentRates")]
        public double InvestmentRates { get; set; }

        [JsonProperty("inflationRates")]
        public double InflationRates { get; set; }

        /// <summary>
        /// Truncates each amount, e.g. FinanceCapital 100000.6 becomes 100000, and copies both
        /// rates unchanged.
        /// </summary>
        public override BigInvestmentPlan GetModel()
        {
            return new BigInvestmentPlan()
            {
                FinanceSpecialProject = (int)FinanceSpecialProject,
                FinanceCapital = (int)FinanceCapital,
                CurrentSavings = (ulong)CurrentSavings,
                StartingFinancing = (int)StartingFinancing,
                InvestmentRates = InvestmentRates,
                InflationRates = InflationRates
            };
        }
    }

    class HealthDTO : MyNeedDTO<Health>
    {
        [JsonProperty("iSmoke")]
        public double ISmoke { get; set; }

        [JsonProperty("iDrink")]
        public double IDrink { get; set; }

        [JsonProperty("iEatHealthy")]
        public double IEatHealthy { get; set; }

        [JsonProperty("lifestyleIndex")]
        public double LifestyleIndex { get; set; }

        [JsonProperty("myHeight")]
        public double MyHeight { get; set; }

        [JsonProperty("myWeight")]
        public double MyWeight { get; set; }

        [JsonProperty("bodyMassIndex")]
        public double BodyMassIndex { get; set; }

        [JsonProperty("medicalCheckUp")]
        public double MedicalCheckUp { get; set; }

        [JsonProperty("familyCriticalIllness")]
        public double FamilyCriticalIllness { get; set; }

        [JsonProperty("myCriticalIllness")]
        public double MyCriticalIllness { get; set; }

        [JsonProperty("disease")]
        public double Disease { get; set; }

        [JsonProperty("accident")]
        public double Accident { get; set; }

        [JsonProperty("healthPreventionAnalysis")]
        public double HealthPreventionAnalysis { get; set; }

        /// <summary>
        /// All thirteen values become whole numbers by truncation, so a BodyMassIndex of 24.9
        /// arrives as 24 and a MyHeight of 172.6 as 172; digits after the decimal point are lost in
        /// the model.
        /// </summary>
        public override Health GetModel()
        {
            return new Health()
            {
                ISmoke = (int)ISmoke,
                IDrink = (int)IDrink,
                IEatHealthy = (int)IEatHealthy,
                LifestyleIndex = (int)LifestyleIndex,
                MyHeight = (int)MyHeight,
                MyWeight = (int)MyWeight,
                BodyMassIndex = (int)BodyMassIndex,
                MedicalCheckUp = (int)MedicalCheckUp,
                FamilyCriticalIllness = (int)FamilyCriticalIllness,
                MyCriticalIllness = (int)MyCriticalIllness,
                Disease = (int)Disease,
                Accident = (int)Accident,
                HealthPreventionAnalysis = (int)HealthPreventionAnalysis,
            };
        }
    }

}
