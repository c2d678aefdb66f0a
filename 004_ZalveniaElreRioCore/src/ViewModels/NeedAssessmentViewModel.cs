/*
 * Loads and saves a user's coverage, need-assessment and risk-profile questions together with five
 * health answers, and turns those answers into one score shown as formatted text. GetQuestions
 * runs a command that fetches the three question sets for the current user plus stored
 * future-needs health values, then feeds the health values through the five answer properties.
 * Each answer setter stores its value, recomputes HealthPreventionAnalysis as the sum of all five
 * answers, which rebuilds the display string, and sets that question's warning flag when the value
 * is 50. UpdateAnswers sends the given question lists plus the current health answers through
 * KYCManager, then shows a message and navigates back. InitCommands must have created both
 * commands before either public method runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using System.Linq.Expressions;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NeedAssessmentViewModel : Dorveza.Core.ViewModels.BaseViewModel
    {
        /// <summary>
        /// Each single-element array holds the value that raises its question's warning; Contains
        /// against { 50 } makes the flag true only for exactly 50, so 50 gives true while 49, 0 or
        /// -50 give false.
        /// </summary>
        private readonly long[] DefaultIMedicalCheckupPercent = new long[] { 50 };
        private readonly long[] DefaultIParentHaveCriticalIllnessPercent = new long[] { 50 };
        private readonly long[] DefaultIConcernedHavingCriticalIllnessPercent = new long[] { 50 };
        private readonly long[] DefaultIProtectHaveDiseasePercent = new long[] { 50 };
        private readonly long[] DefaultIProtectHaveAccidentPercent = new long[] { 50 };

        /// <summary>
        /// Backing fields for the five health answers; they are written only through their
        /// properties, so the score and warning flags are recomputed whenever one changes.
        /// </summary>
        private long _medicalCheckFrequency;
        private long _familyCriticalIllness;
        private long _concernedCriticalIllness;
        private long _protectedFeelingOfDisease;
        private long _protectedFeelingOfAccident;
        private string _displayedHealthPreventionAnalysis;
        private long _healthPreventionAnalysis;
        private bool medicalCheckupFrequencyWarning;
        private bool parentSiblingCriticalIllnessWarning;
        private bool concernCriticalIllnessWarning;
        private bool protectIfHaveDiseaseWarning;
        private bool protectIfHaveAccidentWarning;

        /// <summary>
        /// Created in InitCommands; the get command produces a Model that GetQuestions unpacks, and
        /// the update command consumes a Model built by UpdateAnswers.
        /// </summary>
        private RelayCommandEx<Model> getQuestionsCommand;
        private RelayCommand<Model> updateAnswersCommand;

        private KYCManager kycManager;
        private FutureNeedsManager _futureNeedsManager;

        private IEnumerable<Question> coverageQuestions;
        private IEnumerable<Question> needAssessmentQuestions;
        private IEnumerable<Question> riskProfileQuestions;
        private int totalCount;

        /// <summary>
        /// Each manager is resolved from the ServiceLocator on first access and cached in its
        /// field, so later accesses reuse the same instance.
        /// </summary>
        private KYCManager KYCManager => kycManager ?? (kycManager = ServiceLocator.Current.GetInstance<KYCManager>());
        private FutureNeedsManager FutureNeedsManager => _futureNeedsManager ?? (_futureNeedsManager = ServiceLocator.Current.GetInstance<FutureNeedsManager>());

        public IEnumerable<Question> CoverageQuestions { get => coverageQuestions; set => Set(ref coverageQuestions, value); }
        public IEnumerable<Question> NeedAssessmentQuestions { get => needAssessmentQuestions; set => Set(ref needAssessmentQuestions, value); }
        public IEnumerable<Question> RiskProfileQuestions { get => riskProfileQuestions; set => Set(ref riskProfileQuestions, value); }
        /// <summary>
        /// Set in GetQuestions to the combined number of items in the three question sets.
        /// </summary>
        public int TotalCount { get => totalCount; set => Set(ref totalCount, value); }

        public long MedicalCheckFrequency
        {
            get => _medicalCheckFrequency;
            set
            {
                _medicalCheckFrequency = value;
                // The field is already updated, so passing value or MedicalCheckFrequency gives
                // the same sum; the first argument is always 0. With answers 10, 20, -30, 40 and 0
                // the score becomes 40.
                HealthPreventionAnalysis = CalculateHealthPreventionAnalysis(0, value, FamilyCriticalIllness, ConcernedCriticalIllness, ProtectedFeelingOfDisease, ProtectedFeelingOfAccident);
                MedicalCheckupFrequencyWarning = DefaultIMedicalCheckupPercent.Contains(value);
            }
        }

        public long FamilyCriticalIllness
        {
            get => _familyCriticalIllness;
            set
            {
                _familyCriticalIllness = value;
                // Same pattern as the other answer setters: the new value takes this question's
                // slot in the sum and the other four come from the current properties.
                HealthPreventionAnalysis = CalculateHealthPreventionAnalysis(0, MedicalCheckFrequency, value, ConcernedCriticalIllness, ProtectedFeelingOfDisease, ProtectedFeelingOfAccident);
                ParentSiblingCriticalIllnessWarning = DefaultIParentHaveCriticalIllnessPercent.Contains(value);
            }
        }

        public long ConcernedCriticalIllness
        {
            get => _concernedCriticalIllness;
            set
            {
                _concernedCriticalIllness = value;
                HealthPreventionAnalysis = CalculateHealthPreventionAnalysis(0, MedicalCheckFrequency, FamilyCriticalIllness, value, ProtectedFeelingOfDisease, ProtectedFeelingOfAccident);

                ConcernCriticalIllnessWarning = DefaultIConcernedHavingCriticalIllnessPercent.Contains(value);
            }
        }

        public long ProtectedFeelingOfDisease
        {
            get => _protectedFeelingOfDisease;
            set
            {
                _protectedFeelingOfDisease = value;
                HealthPreventionAnalysis = CalculateHealthPreventionAnalysis(0, MedicalCheckFrequency, FamilyCriticalIllness, ConcernedCriticalIllness, value, ProtectedFeelingOfAccident);
                ProtectIfHaveDiseaseWarning = DefaultIProtectHaveDiseasePercent.Contains(value);
            }
        }

        public long ProtectedFeelingOfAccident
        {
            get => _protectedFeelingOfAccident;
            set
            {
                _protectedFeelingOfAccident = value;
                HealthPreventionAnalysis = CalculateHealthPreventionAnalysis(0, MedicalCheckFrequency, FamilyCriticalIllness, ConcernedCriticalIllness, ProtectedFeelingOfDisease, value);
                ProtectIfHaveAccidentWarning = DefaultIProtectHaveAccidentPercent.Contains(value);
            }
        }

        /// <summary>
        /// Setting the score also rebuilds DisplayedHealthPreventionAnalysis, and that string is
        /// raised as a change through Set.
        /// </summary>
        public long HealthPreventionAnalysis
        {
            get => _healthPreventionAnalysis;
            set
            {
                _healthPreventionAnalysis = value;
                DisplayedHealthPreventionAnalysis = GetHealthPreventionAnalysisText(value);
            }
        }

        public string DisplayedHealthPreventionAnalysis
        {
            get => _displayedHealthPreventionAnalysis;
            set => Set(ref _displayedHealthPreventionAnalysis, value);
        }

        public bool MedicalCheckupFrequencyWarning
        {
            get => medicalCheckupFrequencyWarning;
            set => Set(ref medicalCheckupFrequencyWarning, value);
        }
        public bool ParentSiblingCriticalIllnessWarning
        {
            get => parentSiblingCriticalIllnessWarning;
            set => Set(ref parentSiblingCriticalIllnessWarning, value);
        }
        public bool ConcernCriticalIllnessWarning
        {
            get => concernCriticalIllnessWarning;
            set => Set(ref concernCriticalIllnessWarning, value);
        }
        public bool ProtectIfHaveDiseaseWarning
        {
            get => protectIfHaveDiseaseWarning;
            set => Set(ref protectIfHaveDiseaseWarning, value);
        }
        public bool ProtectIfHaveAccidentWarning
        {
            get => protectIfHaveAccidentWarning;
            set => Set(ref protectIfHaveAccidentWarning, value);
        }

        /// <summary>
        /// Titles and answer labels are read once from AppResources when the view model is
        /// constructed and never change afterwards.
        /// </summary>
        public string MedicalCheckTitle { get; } = AppResources.FrequencyOfMedicalCheckup;
        public string FamilyCriticalIllnessTitle { get; } = AppResources.MyParentSiblingsHadAnyCriticalIllness;
        public string ConcernedCriticalIllnessTitle { get; } = AppResources.IAmVeryConcernedAboutHavingCritialIllness;
        public string ProtectedFeelingOfDiseaseTitle { get; } = AppResources.IFeelWellProtectedIfIHaveADisease;
        public string ProtectedFeelingOfAccidentTitle { get; } = AppResources.IFeelWellProtectedIfIHaveAnAccident;

        public string Never { get; } = AppResources.Never;
        public string Alot { get; } = AppResources.Alot;
        public string Always { get; } = AppResources.Always;
        public string Often { get; } = AppResources.Often;
        public string Yearly { get; } = AppResources.Yearly;

        public string No { get; } = AppResources.No;
        public string Yes { get; } = AppResources.Yes;

        public string NotConcerned { get; } = AppResources.NotConcerned;

        public string VeryConcerned { get; } = AppResources.VeryConcerned;

        /// <summary>
        /// Fixed bounds exposed for binding; the answer setters store whatever value they receive.
        /// </summary>
        public long MinimumScore => -100;
        public long MaximumScore => 100;

        /// <summary>
        /// Builds both commands; the lambdas read the answer properties and managers at execution
        /// time, not at creation.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();
            getQuestionsCommand = new RelayCommandEx<Model>(() =>
            {
                // All three question sets are fetched for the user currently held in
                // AppData.Instance.
                var coverageQuestions = KYCManager.GetCoverage(AppData.Instance.User.UserId);
                var needAssessmentQuestions = KYCManager.GetNeedAssessment(AppData.Instance.User.UserId);
                var riskProfilesQuestions = KYCManager.GetRiskProfile(AppData.Instance.User.UserId);
                var futureNeedsModel = FutureNeedsManager.GetFutureNeeds();
                NeedAssessmentHealth health;
                // With no stored future needs, all five health values start at 0, so the score
                // becomes 0 and no warning is set because 0 is not 50.
                if (futureNeedsModel != null)
                {
                    health = new NeedAssessmentHealth
                    {
                        MedicalCheckUp = futureNeedsModel.Health.MedicalCheckUp,
                        FamilyCriticalIllness = futureNeedsModel.Health.FamilyCriticalIllness,
                        MyCriticalIllness = futureNeedsModel.Health.MyCriticalIllness,
                        Disease = futureNeedsModel.Health.Disease,
                        Accident = futureNeedsModel.Health.Accident
                    };
                }
                else
                {
                    health = new NeedAssessmentHealth
                    {
                        MedicalCheckUp = 0,
                        FamilyCriticalIllness = 0,
                        MyCriticalIllness = 0,
                        Disease = 0,
                        Accident = 0
                    };
                }

                return new Model
                {
                    CoverageQuestions = coverageQuestions,
                    NeedAssessmentQuestions = needAssessmentQuestions,
                    RiskProfileQuesitons = riskProfilesQuestions,
                    Health = health
                };
            });

            // The health values sent here come from the current answer properties, not from
            // model.Health, which UpdateAnswers leaves unset.
            updateAnswersCommand = new RelayCommand<Model>(
                (model) =>
                {
                    var health = new NeedAssessmentHealth
                    {
                        MedicalCheckUp = MedicalCheckFrequency,
                        FamilyCriticalIllness = FamilyCriticalIllness,
                        MyCriticalIllness = ConcernedCriticalIllness,
                        Disease = ProtectedFeelingOfDisease,
                        Accident = ProtectedFeelingOfAccident,
                    };

                    // Saves in a fixed order: coverage, then need assessment with the health
                    // answers, then risk profile.
                    KYCManager.UpdateCoverage(model.CoverageQuestions);
                    KYCManager.UpdateNeedAssessment(model.NeedAssessmentQuestions, health);
                    KYCManager.UpdateRiskProfile(model.RiskProfileQuesitons);
                });
        }

        public void GetQuestions()
        {
            // The result callback assigns the loaded values back onto this view model.
            getQuestionsCommand.ExecuteAsync(this, (response) =>
            {
                // Each assignment recomputes the score from whatever the other four properties
                // hold at that moment, so the score reflects all loaded values only after the
                // fifth assignment.
                MedicalCheckFrequency = response.Health.MedicalCheckUp;
                FamilyCriticalIllness = response.Health.FamilyCriticalIllness;
                ConcernedCriticalIllness = response.Health.MyCriticalIllness;
                ProtectedFeelingOfDisease = response.Health.Disease;
                ProtectedFeelingOfAccident = response.Health.Accident;
                CoverageQuestions = response.CoverageQuestions;
                NeedAssessmentQuestions = response.NeedAssessmentQuestions;
                RiskProfileQuestions = response.RiskProfileQuesitons;

                // Enumerates each sequence to count it; for example 4 coverage, 6 need-assessment
                // and 3 risk-profile questions give 13.
                TotalCount = response.CoverageQuestions.Count() + response.NeedAssessmentQuestions.Count() + response.RiskProfileQuesitons.Count();
            });
        }

        /// <summary>
        /// Only the three question lists go into the model; the health answers are taken from the
        /// properties when the command runs.
        /// </summary>
        public void UpdateAnswers(IEnumerable<Question> coverageAnswers, IEnumerable<Question> needAssessmentAnswers, IEnumerable<Question> riskProfileAnswers)
        {
            var model = new Model
            {
                CoverageQuestions = coverageAnswers,
                NeedAssessmentQuestions = needAssessmentAnswers,
                RiskProfileQuesitons = riskProfileAnswers
            };

            // After the save completes, a confirmation dialog is shown and the screen navigates
            // back once its OK button is pressed.
            updateAnswersCommand.ExecuteAsync(model, this, () =>
            {
                DialogService.ShowMessage("Update answers successfully", "", AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                });
            });
        }

        /// <summary>
        /// Substitutes the numeric score into the localized HealthPreventionAnalysis format string.
        /// </summary>
        private string GetHealthPreventionAnalysisText(long value)
        {
            return string.Format(AppResources.HealthPreventionAnalysis, value);
        }

        /// <summary>
        /// The score is a plain sum of the six arguments with no weighting; every caller in this
        /// class passes 0 as getSickFrequency.
        /// </summary>
        private long CalculateHealthPreventionAnalysis(long getSickFrequency, long medicalCheckFrequency, long familyCriticalIllness, long concernedCriticalIllness, long diseaseProtectedFeeling, long accidentProtectedFeeling)
        {
            var result = getSickFrequency + medicalCheckFrequency + familyCriticalIllness + concernedCriticalIllness + diseaseProtectedFeeling + accidentProtectedFeeling;
            return result;
        }

        /// <summary>
        /// Private carrier that moves question lists and health values between the commands and
        /// their callers.
        /// </summary>
        private struct Model
        {
            public IEnumerable<Question> CoverageQuestions { get; set; }
            public IEnumerable<Question> NeedAssessmentQuestions { get; set; }
            public IEnumerable<Question> RiskProfileQuesitons { get; set; }
            public NeedAssessmentHealth Health { get; set; }
        }
    }
}
