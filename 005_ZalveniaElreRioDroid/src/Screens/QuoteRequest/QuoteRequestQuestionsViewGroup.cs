/*
 * Carries what the factory builds for one question over to the manager: the answer view, the
 * wrapping section's title, the right button's visibility and click action, and the detail
 * sections.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class QuoteRequestQuestionsViewGroup
    {
        public string SectionTitle { get; set; }
        public bool RightButtonHidden { get; set; }
        public Action RightButtonCallback { get; set; }
        public View QuestionView { get; set; }
        public IEnumerable<SectionView> DetailViews { get; set; }
    }
}
