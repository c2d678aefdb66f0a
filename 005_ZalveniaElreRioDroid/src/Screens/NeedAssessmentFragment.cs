/*
 * Builds a questionnaire screen out of three stacked groups of question views and five labelled
 * sliders, and keeps it in step with a NeedAssessmentViewModel. Bindings rebuild a group whenever
 * its question list in the view model changes. Questions are numbered continuously across groups:
 * each group starts at the combined size of the groups above it, so the coverage, assessment and
 * risk-profile lists must be rebuilt in that order for the numbers to be right. Slider moves write
 * into view-model properties, and the submit button reads every question view back and hands the
 * three lists to UpdateAnswers. OnCreatedView must run before the bindings or event registration,
 * because both dereference the view fields it assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Screens.KYCMyHealth;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.Need;
using static Zalvenia.ElreRio.Droid.Views.Slider;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class NeedAssessmentFragment : BaseFragmentWithDynamicHeader<CommonHeader, NeedAssessmentViewModel>
    {
        /// <summary>
        /// Each Container pairs a layout with the QuestionView list it holds. The Container objects
        /// exist from construction, but their View stays null until OnCreatedView, so rebuilding a
        /// group before then would fail.
        /// </summary>
        private readonly Container coverageContainer;
        private readonly Container assessmentContainer;
        private readonly Container riskProfileContainer;

        /// <summary>
        /// Null until OnCreatedView looks them up in the inflated layout.
        /// </summary>
        private AppCompatTextView _healthPreventionIndexTextView;
        private MyHealthSlider _medicalCheckSlider;
        private MyHealthSlider _familyCriticalIllnessSlider;
        private MyHealthSlider _myCriticalIllnessSlider;
        private MyHealthSlider _diseaseProtectedFeelingSlider;
        private MyHealthSlider _accidentProtectedFeelingSlider;
        private Button submitButton;

        public NeedAssessmentFragment()
        {
            coverageContainer = new Container();
            assessmentContainer = new Container();
            riskProfileContainer = new Container();
        }

        protected override int LayoutResource => Resource.Layout.fragment_need_assessment;
        
        /// <summary>
        /// Each binding runs its lambda when the named view-model property changes. Attaching it to
        /// _bindings ties its lifetime to the fragment's binding list.
        /// </summary>
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.CoverageQuestions).WhenSourceChanges(() =>
            {
                UpdateQuestions(coverageContainer, ViewModel.CoverageQuestions, 0);
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.NeedAssessmentQuestions).WhenSourceChanges(() =>
            {
                // The assessment group starts numbering after the coverage group. With 3 coverage
                // questions, the first assessment question gets index 3 and is shown as position
                // 4.
                var startIndex = coverageContainer.ChildViews.Count;
                UpdateQuestions(assessmentContainer, ViewModel.NeedAssessmentQuestions, startIndex);
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.RiskProfileQuestions).WhenSourceChanges(() =>
            {
                var coverageStartIndex = coverageContainer.ChildViews.Count;
                var needAssessmentStartIndex = assessmentContainer.ChildViews.Count;

                // The offset is read from the groups as they are now. With 3 coverage and 5
                // assessment questions, risk questions start at index 8 and are shown from
                // position 9. If this list arrives before the others are rebuilt, the offset uses
                // their old counts.
                var startIndex = coverageStartIndex + needAssessmentStartIndex;
                UpdateQuestions(riskProfileContainer, ViewModel.RiskProfileQuestions, startIndex);

                // The slider positions are pushed from the view model together with the
                // risk-profile rebuild, so they show the loaded values once this list arrives.
                _medicalCheckSlider.SliderCurrentValue = ViewModel.MedicalCheckFrequency;
                _familyCriticalIllnessSlider.SliderCurrentValue = ViewModel.FamilyCriticalIllness;
                _myCriticalIllnessSlider.SliderCurrentValue = ViewModel.ConcernedCriticalIllness;
                _diseaseProtectedFeelingSlider.SliderCurrentValue = ViewModel.ProtectedFeelingOfDisease;
                _accidentProtectedFeelingSlider.SliderCurrentValue = ViewModel.ProtectedFeelingOfAccident;
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.TotalCount).WhenSourceChanges(() =>
            {
                // A change in the total only rewrites the "of N" part of every question's order.
                // The views are kept and their positions stay the same.
                UpdateQuestionOrders(ViewModel.TotalCount);
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DisplayedHealthPreventionAnalysis).WhenSourceChanges(() =>
            {
                _healthPreventionIndexTextView.Text = ViewModel.DisplayedHealthPreventionAnalysis;
            }).AttachTo(_bindings);

            // Each warning flag drives only the icon on its matching slider.
            this.SetBinding(() => ViewModel.MedicalCheckupFrequencyWarning).WhenSourceChanges(() =>
            {
                _medicalCheckSlider.WarningIconVisible = ViewModel.MedicalCheckupFrequencyWarning;
            }).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.ParentSiblingCriticalIllnessWarning).WhenSourceChanges(() =>
            {
                _familyCriticalIllnessSlider.WarningIconVisible = ViewModel.ParentSiblingCriticalIllnessWarning;
            }).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.ProtectIfHaveDiseaseWarning).WhenSourceChanges(() =>
            {
                _diseaseProtectedFeelingSlider.WarningIconVisible = ViewModel.ProtectIfHaveDiseaseWarning;
            }).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.ProtectIfHaveAccidentWarning).WhenSourceChanges(() =>
            {
                _accidentProtectedFeelingSlider.WarningIconVisible = ViewModel.ProtectIfHaveAccidentWarning;
            }).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.ConcernCriticalIllnessWarning).WhenSourceChanges(() =>
            {
                _myCriticalIllnessSlider.WarningIconVisible = ViewModel.ConcernCriticalIllnessWarning;
            }).AttachTo(_bindings);
        }


        /// <summary>
        /// Keeps each view's current Position and replaces its TotalCount. A new OrderModel is
        /// assigned instead of editing the old one, so the Order setter runs with the new total.
        /// </summary>
        private void UpdateQuestionOrders(int totalCount)
        {
            foreach (var item in coverageContainer.ChildViews)
            {
                item.Order = new QuestionView.OrderModel()
                {
                    Position = item.Order.Position,
                    TotalCount = totalCount
                };
            }

            foreach (var item in assessmentContainer.ChildViews)
            {
                item.Order = new QuestionView.OrderModel()
                {
                    Position = item.Order.Position,
                    TotalCount = totalCount
                };
            }

            foreach (var item in riskProfileContainer.ChildViews)
            {
                item.Order = new QuestionView.OrderModel()
                {
                    Position = item.Order.Position,
                    TotalCount = totalCount
                };
            }
        }

        /// <summary>
        /// Rebuilds one group from scratch. A null list leaves the group empty, which also gives it
        /// a count of zero when later groups compute their offsets. OrderBy is a stable sort, so
        /// questions with equal Order keep their input order. The index passed on is zero-based and
        /// global across groups.
        /// </summary>
        private void UpdateQuestions(Container container , System.Collections.Generic.IEnumerable<Question> questions, int startIndex)
        {
            ClearQuestions(container);

            if (questions != null)
            {
                var orderedQuestions = questions.OrderBy(q => q.Order);
                for (int i = 0; i < orderedQuestions.Count(); i++)
                {
                    Question q = orderedQuestions.ElementAt(i);
                    AddQuestion(container, q, i + startIndex);
                }
            }
        }

        /// <summary>
        /// Both the layout's children and the tracking list are cleared, so ChildViews keeps
        /// matching what is on screen.
        /// </summary>
        private void ClearQuestions(Container container)
        {
            container.View.RemoveAllViews();
            container.ChildViews.Clear();
        }

        /// <summary>
        /// Adds one question view at the end of a group. Index is the zero-based position across
        /// all three groups.
        /// </summary>
        private void AddQuestion(Container container, Question question, int index)
        {
            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent)
            {
            };
            // Every question except the first one overall gets a 64dp gap above it. If the
            // coverage group is empty, the first assessment question has index 0 and gets no gap.
            if (index > 0)
            {
                var bottomMargin = (int) Context.ConvertDpToPx(64);
                layoutParams.TopMargin = bottomMargin;
            }
            var questionView = new QuestionView(Context);
            questionView.SetData(question);
            // The one-based display position comes from the global index. The total is read from
            // the view model at build time, and the TotalCount binding rewrites it later.
            questionView.Order = new QuestionView.OrderModel()
            {
                Position = index + 1,
                TotalCount = ViewModel.TotalCount
            };
            container.View.AddView(questionView, layoutParams);
            container.ChildViews.Add(questionView);
        }

        /// <summary>
        /// Looks up the layouts and widgets. The explicit casts throw InvalidCastException if a
        /// resource id points at a view of another type.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            coverageContainer.View = FindViewById<LinearLayout>(Resource.Id.layout_favala_questions);
            assessmentContainer.View = FindViewById<LinearLayout>(Resource.Id.layout_question_a);
            riskProfileContainer.View = FindViewById<LinearLayout>(Resource.Id.layout_risk_questions);

            _medicalCheckSlider = (MyHealthSlider) FindViewById(Resource.Id.slider_medical_check);
            _familyCriticalIllnessSlider = (MyHealthSlider) FindViewById(Resource.Id.slider_family_medical);
            _myCriticalIllnessSlider = (MyHealthSlider) FindViewById(Resource.Id.slider_concern_for_medical);
            _diseaseProtectedFeelingSlider = (MyHealthSlider) FindViewById(Resource.Id.slider_protected_feeling_disease);
            _accidentProtectedFeelingSlider =
                (MyHealthSlider) FindViewById(Resource.Id.slider_protected_feeling_accident);
            _healthPreventionIndexTextView = (AppCompatTextView) FindViewById(Resource.Id.textview_healthprevention);


            // Every slider runs from 0 to MaximumScore. Only the title and the end labels differ
            // between them.
            _medicalCheckSlider.Title = ViewModel.MedicalCheckTitle;
            _medicalCheckSlider.SliderLeftText = ViewModel.Never;
            _medicalCheckSlider.SliderRightText = ViewModel.Yearly;
            _medicalCheckSlider.SliderMaxValue = ViewModel.MaximumScore;
            _medicalCheckSlider.SliderMinValue = 0;

            _familyCriticalIllnessSlider.Title = ViewModel.FamilyCriticalIllnessTitle;
            _familyCriticalIllnessSlider.SliderLeftText = ViewModel.No;
            _familyCriticalIllnessSlider.SliderRightText = ViewModel.Yes;
            _familyCriticalIllnessSlider.SliderMaxValue = ViewModel.MaximumScore;
            _familyCriticalIllnessSlider.SliderMinValue = 0;

            _myCriticalIllnessSlider.Title = ViewModel.ConcernedCriticalIllnessTitle;
            _myCriticalIllnessSlider.SliderLeftText = ViewModel.NotConcerned;
            _myCriticalIllnessSlider.SliderRightText = ViewModel.VeryConcerned;
            _myCriticalIllnessSlider.SliderMaxValue = ViewModel.MaximumScore;
            _myCriticalIllnessSlider.SliderMinValue = 0;

            _diseaseProtectedFeelingSlider.Title = ViewModel.ProtectedFeelingOfDiseaseTitle;
            // The disease and accident sliders put Yes on the left and No on the right, the
            // reverse of the family slider.
            _diseaseProtectedFeelingSlider.SliderLeftText = ViewModel.Yes;
            _diseaseProtectedFeelingSlider.SliderRightText = ViewModel.No;
            _diseaseProtectedFeelingSlider.SliderMaxValue = ViewModel.MaximumScore;
            _diseaseProtectedFeelingSlider.SliderMinValue = 0;

            _accidentProtectedFeelingSlider.Title = ViewModel.ProtectedFeelingOfAccidentTitle;
            _accidentProtectedFeelingSlider.SliderLeftText = ViewModel.Yes;
            _accidentProtectedFeelingSlider.SliderRightText = ViewModel.No;
            _accidentProtectedFeelingSlider.SliderMaxValue = ViewModel.MaximumScore;
            _accidentProtectedFeelingSlider.SliderMinValue = 0;

            submitButton = FindViewById<Button>(Resource.Id.button_submit);

            HeaderView.AddBackButton(Navigator);
        }

        /// <summary>
        /// Asks the view model for the question lists. The bindings set up earlier then rebuild the
        /// groups when those lists change.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            ViewModel.GetQuestions();
        }


        /// <summary>
        /// One handler serves all five sliders. UnregisterEvents removes exactly the same
        /// subscriptions, so pairing the two calls avoids double handling after re-registration.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            submitButton.Click += OnSubmitButtonClick;
            _medicalCheckSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            _familyCriticalIllnessSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            _myCriticalIllnessSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            _diseaseProtectedFeelingSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
            _accidentProtectedFeelingSlider.OnCurrentValueChanged += OnSliderOnCurrentValueChanged;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            submitButton.Click -= OnSubmitButtonClick;
            _medicalCheckSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            _familyCriticalIllnessSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            _myCriticalIllnessSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            _diseaseProtectedFeelingSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
            _accidentProtectedFeelingSlider.OnCurrentValueChanged -= OnSliderOnCurrentValueChanged;
        }

        /// <summary>
        /// Finds the slider that raised the event by comparing hash codes against each slider
        /// field. The first match wins, and a sender matching none of them changes nothing. The new
        /// progress value is stored in that slider's view-model property.
        /// </summary>
        private void OnSliderOnCurrentValueChanged(object sender, ProgressChangedEventArgs e)
        {
            var senderHash = sender.GetHashCode();

            if (senderHash == _medicalCheckSlider.GetHashCode())
            {
                ViewModel.MedicalCheckFrequency = e.Progress;
            }
            else if (senderHash == _familyCriticalIllnessSlider.GetHashCode())
            {
                ViewModel.FamilyCriticalIllness = e.Progress;
            }
            else if (senderHash == _myCriticalIllnessSlider.GetHashCode())
            {
                ViewModel.ConcernedCriticalIllness = e.Progress;
            }
            else if (senderHash == _diseaseProtectedFeelingSlider.GetHashCode())
            {
                ViewModel.ProtectedFeelingOfDisease = e.Progress;
            }
            else if (senderHash == _accidentProtectedFeelingSlider.GetHashCode())
            {
                ViewModel.ProtectedFeelingOfAccident = e.Progress;
            }

        }

        /// <summary>
        /// Select is lazy, so GetData on each question view runs only when UpdateAnswers enumerates
        /// the sequences, not at click time. Each list keeps the on-screen order of its group.
        /// </summary>
        private void OnSubmitButtonClick(object sender, EventArgs e)
        {
            var coverageQuestions = coverageContainer.ChildViews.Select(qa => qa.GetData());
            var needAssessmentQuestions = assessmentContainer.ChildViews.Select(qa => qa.GetData());
            var riskProfileQuestions = riskProfileContainer.ChildViews.Select(qa => qa.GetData());

            ViewModel.UpdateAnswers(coverageQuestions, needAssessmentQuestions, riskProfileQuestions);
        }

        /// <summary>
        /// Does the same work as the CoverageQuestions binding, on demand.
        /// </summary>
        private void RefreshCoverageQuestions()
        {
            UpdateQuestions(coverageContainer, ViewModel.CoverageQuestions, 0);
        }

        private void RefreshNeedAssessmentQuestions()
        {
            var startIndex = coverageContainer.ChildViews.Count;
            UpdateQuestions(assessmentContainer, ViewModel.NeedAssessmentQuestions, startIndex);
        }

        /// <summary>
        /// Applies the same offset rule as the binding: coverage count plus assessment count. It
        /// then sets the sliders from the view model.
        /// </summary>
        private void RefreshRiskProfileQuestions()
        {
            var coverageStartIndex = coverageContainer.ChildViews.Count;
            var needAssessmentStartIndex = assessmentContainer.ChildViews.Count;

            var startIndex = coverageStartIndex + needAssessmentStartIndex;
            UpdateQuestions(riskProfileContainer, ViewModel.RiskProfileQuestions, startIndex);

            _medicalCheckSlider.SliderCurrentValue = ViewModel.MedicalCheckFrequency;
            _familyCriticalIllnessSlider.SliderCurrentValue = ViewModel.FamilyCriticalIllness;
            _myCriticalIllnessSlider.SliderCurrentValue = ViewModel.ConcernedCriticalIllness;
            _diseaseProtectedFeelingSlider.SliderCurrentValue = ViewModel.ProtectedFeelingOfDisease;
            _accidentProtectedFeelingSlider.SliderCurrentValue = ViewModel.ProtectedFeelingOfAccident;
        }

        /// <summary>
        /// Uses the view model's current total.
        /// </summary>
        private void RefreshQuestionOrders()
        {
            UpdateQuestionOrders(ViewModel.TotalCount);
        }

        private void RefreshHealthPreventionAnalysis()
        {
            _healthPreventionIndexTextView.Text = ViewModel.DisplayedHealthPreventionAnalysis;
        }

        /// <summary>
        /// Each of these helpers copies one warning flag onto one slider's icon, as the matching
        /// binding does.
        /// </summary>
        private void RefreshMedicalCheckWarning()
        {
            _medicalCheckSlider.WarningIconVisible = ViewModel.MedicalCheckupFrequencyWarning;
        }
        private void RefreshFamilyCriticalIllnessWarning()
        {
            _familyCriticalIllnessSlider.WarningIconVisible = ViewModel.ParentSiblingCriticalIllnessWarning;
        }
        private void RefreshDiseaseProtectionWarning()
        {
            _diseaseProtectedFeelingSlider.WarningIconVisible = ViewModel.ProtectIfHaveDiseaseWarning;
        }
        private void RefreshAccidentProtectionWarning()
        {
            _accidentProtectedFeelingSlider.WarningIconVisible = ViewModel.ProtectIfHaveAccidentWarning;
        }
        private void RefreshCriticalIllnessConcernWarning()
        {
            _myCriticalIllnessSlider.WarningIconVisible = ViewModel.ConcernCriticalIllnessWarning;
        }
        
        /// <summary>
        /// Tracks the question views of one group next to the ViewGroup that displays them.
        /// ChildViews is what numbering, total updates and submission read, so it must stay in step
        /// with the View's children.
        /// </summary>
        private class Container
        {
            public List<QuestionView> ChildViews { get; set; } = new List<QuestionView>();

            public ViewGroup View { get; set; }
        }
    }
}
