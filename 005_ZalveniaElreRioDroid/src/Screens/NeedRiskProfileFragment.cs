/*
 * Shows the risk-profile questionnaire and sends its answers back to the view model. LoadData asks
 * the view model to fetch the questions. The Questions binding then rebuilds one QuestionView per
 * question inside the container found in OnCreatedView. Each rebuild also refreshes the
 * questionViews list. The submit button reads that list and passes the answers to
 * UpdateRiskProfileAnswers.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.Need;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class NeedRiskProfileFragment : BaseFragmentWithDynamicHeader<CommonHeader, NeedRiskProfileViewModel>
    {
        /// <summary>
        /// Holds the views in the same order as the container's children, so submitted answers
        /// follow the displayed question order.
        /// </summary>
        private readonly List<QuestionView> questionViews = new List<QuestionView>();
        private LinearLayout questionContainer;
        private Button submitButton;

        protected override int LayoutResource => Resource.Layout.fragment_need_risk_profile;

        protected override void SetBindings()
        {
            // Every change to Questions throws away all existing question views and rebuilds them,
            // so any answers typed in earlier are lost.
            this.SetBinding(() => ViewModel.Questions).WhenSourceChanges(() =>
            {
                UpdateQuestions(ViewModel.Questions);
            }).AttachTo(_bindings);
        }

        private void UpdateQuestions(IEnumerable<Question> questions)
        {
            // Clearing first keeps the container and questionViews in step; a null question set
            // leaves the screen empty.
            ClearQuestions();

            if (questions != null)
            {
                // Questions are shown by ascending Order, not by source order: Order values 5, 2,
                // 9 are displayed as 2, 5, 9 at positions 1, 2, 3 with a total of 3.
                var questionList = questions.OrderBy(q => q.Order);
                for (int i = 0; i < questionList.Count(); i++)
                {
                    Question question = questionList.ElementAt(i);
                    AddQuestion(question, i, questionList.Count());
                }
            }
        }

        private void ClearQuestions()
        {
            questionContainer.RemoveAllViews();
            questionViews.Clear();
        }

        private void AddQuestion(Question question, int index, int total)
        {
            // Each question spans the container width and is as tall as its content.
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            // add margin between views
            if (index > 0)
            {
                // Every question after the first gets a 64dp top margin, converted to pixels for
                // the device density.
                var margin = (int)UnitConverter.ConvertDpToPx(Context, 64);
                layoutParams.TopMargin = margin;
            }

            var view = new QuestionView(Context);
            view.SetData(question);
            // Position is one-based, so index 0 of 3 is shown as question 1 of 3.
            view.Order = new QuestionView.OrderModel
            {
                Position = index + 1,
                TotalCount = total
            };


            questionContainer.AddView(view, layoutParams);
            questionViews.Add(view);
        }


        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // These lookups must run before the Questions binding rebuilds views or the submit
            // handler is attached, since both use these fields.
            this.questionContainer = FindViewById<LinearLayout>(Resource.Id.linear_layout_container);
            this.submitButton = FindViewById<Button>(Resource.Id.button_submit);
            HeaderView.AddBackButton(Navigator);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // The questions arrive later through the Questions binding set up in SetBindings.
            ViewModel.GetRiskProfileQuestions();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            submitButton.Click += OnSubmitButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // Detaching here balances the attach in RegisterEvents, so repeated registration does
            // not stack handlers.
            submitButton.Click -= OnSubmitButtonClick;
        }

        private void OnSubmitButtonClick(object sender, System.EventArgs e)
        {
            // Select is deferred, so each view's GetData runs only when the view model enumerates
            // the answers.
            var answers = questionViews.Select(qa => qa.GetData());

            ViewModel.UpdateRiskProfileAnswers(answers);
        }
    }
}
