/*
 * Backs the health questionnaire: three lifestyle sliders plus height and weight inputs, where
 * each setter recomputes derived values at once. LifestyleIndex is the sum of the three scores,
 * and height and weight feed BodyMassIndex; each index pushes formatted text into its Displayed
 * property. Data arrives through MapSavingData, both at construction and whenever the inherited
 * FutureNeeds changes. SaveMyHealth writes the edited values into a new FutureNeeds. Views learn
 * of changes through the Displayed and warning properties, which use Set; the score and index
 * setters assign their fields directly.
 */
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Managers;
using System.Linq;
using System;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class KYCMyHealthViewModel : KYCMyNeedsViewModel
    {
        /// <summary>
        /// The smoke, drink and eat-healthy arrays each hold the single value, 50, at which the
        /// matching warning flag turns on.
        /// </summary>
        readonly long[] DefaultISmokePercent = new long[] { 50 };
        readonly long[] DefaultIDrinkPercent = new long[] { 50 };
        readonly long[] DefaultIEatHealthyPercent = new long[] { 50 };
        readonly long[] DefaultIGetSickPercent = new long[] { 50 };
        readonly long[] DefaultIMedicalCheckupPercent = new long[] { 50 };
        readonly long[] DefaultIParentHaveCriticalIllnessPercent = new long[] { 50 };
        readonly long[] DefaultIConcernedHavingCriticalIllnessPercent = new long[] { 50 };
        readonly long[] DefaultIProtectHaveDiseasePercent = new long[] { 50 };
        readonly long[] DefaultIProtectHaveAccidentPercent = new long[] { 50 };

        public string Title { get; } = AppResources.MyHealth;

        public string ISmokeTitle { get; } = AppResources.ISmoke;

        public string IDrinkTitle { get; } = AppResources.IDrink;

        public string IEatHealthyTitle { get; } = AppResources.IEatHealthy;

        public string MyHeightTitle { get; } = AppResources.MyHeight;

        public string MyWeightTitle { get; } = AppResources.MyWeight;

        public string SaveButtonTitle { get; } = AppResources.Save;

        public string Never { get; } = AppResources.Never;

        public string Alot { get; } = AppResources.Alot;

        /// <summary>
        /// Score bounds for the sliders. The setters do not clamp to them, so the lifestyle index
        /// stays within -300..300 only if the view keeps each score in range.
        /// </summary>
        public long MinimumScore { get; } = -100;

        public long MaximumScore { get; } = 100;

        /// <summary>
        /// HeightWarning and WeightWarning compare against these minimums, so a height of exactly
        /// 120 or a weight of exactly 30 raises the warning.
        /// </summary>
        public long MinimumHeight { get; } = 120;

        public long MaximumHeight { get; } = 200;

        public long MinimumWeight { get; } = 30;

        public long MaximumWeight { get; } = 150;

        /// <summary>
        /// The field is stored before the index is recomputed, because CalculateLifestyleIndex is
        /// passed the property values rather than the incoming argument.
        /// </summary>
        public long ISmokeScore
        {
            get { return _iSmokeScore; }
            set
            {
                _iSmokeScore = value;
                LifestyleIndex = CalculateLifestyleIndex(ISmokeScore, IDrinkScore, IEatHealthyScore);
                ISmokeWarning = DefaultISmokePercent.Contains(value);
            }
        }

        public long IDrinkScore
        {
            get { return _iDrinkScore; }
            set
            {
                _iDrinkScore = value;
                LifestyleIndex = CalculateLifestyleIndex(ISmokeScore, IDrinkScore, IEatHealthyScore);
                IDrinkWarning = DefaultIDrinkPercent.Contains(value);
            }
        }

        public long IEatHealthyScore
        {
            get { return _iEatHealthyScore; }
            set
            {
                _iEatHealthyScore = value;
                LifestyleIndex = CalculateLifestyleIndex(ISmokeScore, IDrinkScore, IEatHealthyScore);
                IEatHealthyWarning = DefaultIEatHealthyPercent.Contains(value);
            }
        }

        /// <summary>
        /// Setting the index also rebuilds DisplayedLifestyleIndex, which is the property that
        /// raises change notification.
        /// </summary>
        public long LifestyleIndex
        {
            get { return _lifestyleIndex; }
            set
            {
                _lifestyleIndex = value;
                DisplayedLifestyleIndex = GetLifestyleIndexText(value);
            }
        }

        /// <summary>
        /// Recomputes BMI with the current MyWeight. While data is loading, setting height before
        /// weight gives a BMI against the old weight until MyWeight is set.
        /// </summary>
        public long MyHeight
        {
            get { return _myHeight; }
            set
            {
                _myHeight = value;
                DisplayedHeight = GetCentimetFormattedText(value);
                BodyMassIndex = CalculateBodyMassIndex(MyHeight, MyWeight);
                HeightWarning = value == MinimumHeight;
            }
        }

        public long MyWeight
        {
            get { return _myWeight; }
            set
            {
                _myWeight = value;
                DisplayedWeight = GetKilogramFormattedText(value);
                BodyMassIndex = CalculateBodyMassIndex(MyHeight, MyWeight);
                WeightWarning = value == MinimumWeight;
            }
        }

        public long BodyMassIndex
        {
            get { return _bodyMassIndex; }
            set
            {
                _bodyMassIndex = value;
                DisplayedBodyMassIndex = GetBodyMassIndexText(value);
            }
        }

        public bool ISmokeWarning
        {
            get { return iSmokeWarning; }
            set { Set(ref iSmokeWarning, value); }
        }

        public bool IDrinkWarning
        {
            get { return iDrinkWarning; }
            set { Set(ref iDrinkWarning, value); }
        }

        public bool IEatHealthyWarning
        {
            get { return iEatHealthyWarning; }
            set { Set(ref iEatHealthyWarning, value); }
        }

        public string DisplayedHeight
        {
            get { return _displayedHeight; }
            set { Set(ref _displayedHeight, value); }
        }

        public bool HeightWarning
        {
            get { return heightWarning; }
            set { Set(ref heightWarning, value); }
        }

        public string DisplayedWeight
        {
            get { return _displayedWeight; }
            set { Set(ref _displayedWeight, value); }
        }

        public bool WeightWarning
        {
            get { return weightWarning; }
            set { Set(ref weightWarning, value); }
        }

        public string DisplayedLifestyleIndex
        {
            get { return _displayedLifestyleIndex; }
            set { Set(ref _displayedLifestyleIndex, value); }
        }

        public string DisplayedBodyMassIndex
        {
            get { return _displayedBodyMassIndex; }
            set { Set(ref _displayedBodyMassIndex, value); }
        }

        long _iSmokeScore;
        long _iDrinkScore;
        long _iEatHealthyScore;

        long _myHeight;
        long _myWeight;

        string _displayedHeight;
        string _displayedWeight;

        string _displayedLifestyleIndex;
        string _displayedBodyMassIndex;

        long _lifestyleIndex;
        long _bodyMassIndex;

        bool iSmokeWarning;
        bool iDrinkWarning;
        bool iEatHealthyWarning;

        bool heightWarning;
        bool weightWarning;

        /// <summary>
        /// Starts from the defaults in MapSavingData: scores of 0, 0 and 100 give a lifestyle index
        /// of 100, and a height of zero gives a BMI of 0.
        /// </summary>
        public KYCMyHealthViewModel()
        {
            MapSavingData(null);
        }

        /// <summary>
        /// Reloads the form whenever FutureNeeds changes; a null FutureNeeds or a null Health falls
        /// back to the defaults.
        /// </summary>
        protected override void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            base.OnFutureNeedsUpdated(futureNeeds);
            MapSavingData(futureNeeds?.Health);
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so every derived index, display
        /// text and warning is refreshed.
        /// </summary>
        void MapSavingData(Health health)
        {
            if (health != null)
            {
                ISmokeScore = health.ISmoke;
                IDrinkScore = health.IDrink;
                IEatHealthyScore = health.IEatHealthy;

                MyHeight = health.MyHeight;
                MyWeight = health.MyWeight;
            }
            else
            {
                // By default eating healthy starts at MaximumScore while smoking and drinking
                // start at 0, so no warning flag is on.
                ISmokeScore = 0;
                IDrinkScore = 0;
                IEatHealthyScore = MaximumScore;

                MyHeight = 0;
                MyWeight = 0;
            }
        }

        string GetLifestyleIndexText(long index)
        {
            return string.Format(AppResources.LifestyleIndexScore, index);
        }

        string GetBodyMassIndexText(long index)
        {
            return string.Format(AppResources.BodyMassIndexScore, index);
        }

        string GetHealthPreventionAnalysisText(long value)
        {
            return string.Format(AppResources.HealthPreventionAnalysis, value);
        }

        /// <summary>
        /// Plain sum of the three scores; for example, 20, -40 and 100 give 80.
        /// </summary>
        long CalculateLifestyleIndex(long iSmoke, long iDrink, long iEatHealthy)
        {
            return iSmoke + iDrink + iEatHealthy;
        }

        /// <summary>
        /// The guard avoids dividing by zero when height is unset. Height is divided by 100 in
        /// float and squared, then weight is divided by that and truncated: 170 and 65 give 65 /
        /// 2.89 ≈ 22.49, stored as 22.
        /// </summary>
        long CalculateBodyMassIndex(long myHeight, long myWeight)
        {
            if (myHeight <= 0)
                return 0;
            return (long)(myWeight / Math.Pow((double)(myHeight / 100f), 2));
        }

        long CalculateHealthPreventionAnalysis(long getSickFrequency, long medicalCheckFrequency, long familyCriticalIllness, long concernedCriticalIllness, long diseaseProtectedFeeling, long accidentProtectedFeeling)
        {
            return getSickFrequency + medicalCheckFrequency + familyCriticalIllness + concernedCriticalIllness + diseaseProtectedFeeling + accidentProtectedFeeling;
        }

        /// <summary>
        /// Does nothing unless FutureNeeds and its Health are both present. It builds a new
        /// FutureNeeds from the current one and gives it a Health built from the existing one, with
        /// the edited scores, measurements and both indices. That Health is also assigned to the
        /// current FutureNeeds, so the in-memory object shows the edits, and the new object is then
        /// passed to SaveFutureNeeds.
        /// </summary>
        public void SaveMyHealth()
        {
            if(FutureNeeds != null && FutureNeeds.Health != null)
            {
                FutureNeeds fn = new FutureNeeds(FutureNeeds);
                fn.Health = new Health(FutureNeeds.Health)
                {
                    ISmoke = ISmokeScore,
                    IDrink = IDrinkScore,
                    IEatHealthy = IEatHealthyScore,
                    MyHeight = MyHeight,
                    MyWeight = MyWeight,
                    LifestyleIndex = LifestyleIndex,
                    BodyMassIndex = BodyMassIndex
                };
                FutureNeeds.Health = fn.Health;
                SaveFutureNeeds(fn);
            }
        }
    }
}
