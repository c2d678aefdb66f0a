using Android.Content;
using Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.OverlayViews;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.ContentViews
{
    /// <summary>
    /// The second quote request screenshot, explained in two highlighted steps.
    /// </summary>
    public class QuoteRequestPageTwoContentView : ContentView
    {
        public QuoteRequestPageTwoContentView(Context context) : base(context)
        {
            SetOverlay(new QuoteRequestPageTwoOverlayView(context), 2);
        }
    }
}
