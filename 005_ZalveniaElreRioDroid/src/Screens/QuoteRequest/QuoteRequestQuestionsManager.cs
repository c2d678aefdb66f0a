/*
 * Builds the quote request form inside a container view and later reads the answers back out of
 * it. Build first disposes any previous form, then adds one section per question produced by
 * QuoteRequestQuestionsFactory, then appends every detail section after all question sections.
 * Extract matches each QA to its view by QuestionId and asks that view to produce the updated QA.
 * Two lists record everything that was added and drive Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class QuoteRequestQuestionsManager : IQuestionsManager<ViewGroup>
    {
        /// <summary>
        /// Holds every top-level view added to the container: first one entry per question, in the
        /// same order as _questionViews, then all the detail sections. Dispose depends on this
        /// alignment for the first _questionViews.Count entries.
        /// </summary>
        internal readonly List<LinearLayout> _sectionViews = new List<LinearLayout>();
        readonly List<QuoteRequestQuestionsViewGroup> _questionViews = new List<QuoteRequestQuestionsViewGroup>();

        public INavigator Navigator { get; set; }

        public void Build(ViewGroup containerView, IEnumerable<QA> questions)
        {
            // Tears down the previous form, so a rebuild neither stacks duplicate views nor leaves
            // stale ones registered.
            Dispose();
            AddQuestionSections(containerView, questions);
            // Detail sections go after all question sections, so they appear at the bottom of the
            // container, in question order.
            AddDetailSections(containerView);
        }

        public IEnumerable<QA> Extract(IEnumerable<QA> questions)
        {
            var allViews = questions.Select(arg =>
            {
                // Only question views that implement IQuestionView are considered. Single throws
                // if no view, or more than one view, has the question's id.
                var questionView = _questionViews
                    .Where(group => group.QuestionView as IQuestionView != null)
                    .Select(group => group.QuestionView as IQuestionView)
                    .Single(view => view.QuestionId == arg.QAId);

                return questionView;
            });

            var newQuestions = new List<QA>();
            // Builds a new list of QAs from each view's GetAnswers, in the same order as the input
            // questions. allViews is a lazy query, so each ElementAt runs the lookup again.
            for (int i = 0; i < questions.Count(); i++)
            {
                var question = questions.ElementAt(i);
                var newQuestion = allViews.ElementAt(i).GetAnswers(question);
                newQuestions.Add(newQuestion);
            }

            return newQuestions;
        }

        public ViewGroup GetLastSection()
        {
            // Returns the final detail section if any exist, otherwise the last question section.
            // Last throws when the form is empty, for example before Build has run.
            return _sectionViews.Last();
        }

        private void AddDetailSections(ViewGroup containerView)
        {
            foreach (var group in _questionViews)
            {
                for (int i = 0; i < group.DetailViews.Count(); i++)
                {
                    var view = group.DetailViews.ElementAt(i);

                    containerView.AddView(view);
                    _sectionViews.Add(view);
                }
            }
        }

        private void AddQuestionSections(ViewGroup containerView, IEnumerable<QA> questions)
        {
            for (int i = 0; i < questions.Count(); i++)
            {
                var question = questions.ElementAt(i);
                var bundle = QuoteRequestQuestionsFactory.Get(containerView.Context, question, Navigator);
                if (bundle != null)
                {
                    AddView(containerView, bundle);
                }
            }
        }

        private void AddView(ViewGroup containerView, QuoteRequestQuestionsViewGroup viewGroup)
        {
            LinearLayout sectionView = null;
            // Attachment views are added unwrapped because they act as their own section. Every
            // other question view is wrapped in a SectionView titled with the bundle's
            // SectionTitle.
            if (viewGroup.QuestionView as AttachmentSectionView != null)
            {
                sectionView = viewGroup.QuestionView as LinearLayout;
            }
            else if (viewGroup.QuestionView as AttachmentPDFSectionView != null)
            {
                sectionView = viewGroup.QuestionView as LinearLayout;
            }
            else
            {             
                var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                var secView = new SectionView(Android.App.Application.Context)
                {
                    ContentView = viewGroup.QuestionView,
                    Title = viewGroup.SectionTitle,
                    LayoutParameters = layoutParams
                };

                if (viewGroup.RightButtonHidden)
                {
                    secView.RightButton.Visibility = ViewStates.Gone;                    
                }
                else
                {
                    secView.RightButton.Visibility = ViewStates.Visible;
                    // The callback is read when the button is clicked, so a null callback makes
                    // the button do nothing.
                    secView.RightButton.Click += (object sender, EventArgs e) =>
                    {
                        viewGroup.RightButtonCallback?.Invoke();
                    };
                }    
                sectionView = secView;
                
            }
            // Both lists grow together here, which keeps the index alignment that Dispose relies
            // on.
            containerView.AddView(sectionView);
            _questionViews.Add(viewGroup);
            _sectionViews.Add(sectionView);
        }


        /// <summary>
        /// For each question, removes and disposes its question view, then its wrapping section,
        /// unless the question view was its own section, as in the attachment case. It then does
        /// the same for the question's detail views. Detail views are reached through each group
        /// rather than through _sectionViews, so none is handled twice.
        /// </summary>
        public void Dispose()
        {
            for (var i = 0; i < _questionViews.Count; i++)
            {
                var group = _questionViews[i];

                group.QuestionView.RemoveFromParent();
                group.QuestionView.Dispose();

                var section = _sectionViews[i];
                if (!ReferenceEquals(section, group.QuestionView))
                {
                    section.RemoveFromParent();
                    section.Dispose();
                }

                foreach (var view in group.DetailViews)
                {
                    view.RemoveFromParent();
                    view.Dispose();
                }
            }

            _sectionViews.Clear();
            _questionViews.Clear();
        }
    }
}
