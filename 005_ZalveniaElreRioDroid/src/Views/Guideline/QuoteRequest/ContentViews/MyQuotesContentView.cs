using Android.Content;
using Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.OverlayViews;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.ContentViews
{
    /// <summary>
    /// The my quotes screenshot, explained in three highlighted steps.
    /// </summary>
    public class MyQuotesContentView : ContentView
    {
        public MyQuotesContentView(Context context) : base(context)
        {
            SetOverlay(new MyQuotesOverlayView(context), 3);
        }
    }
}
