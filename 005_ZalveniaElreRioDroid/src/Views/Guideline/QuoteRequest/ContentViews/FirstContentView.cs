using Android.Content;
using Android.Graphics;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.ContentViews
{
    /// <summary>
    /// The opening page of the quote request guide; its description is the guide's title.
    /// </summary>
    public class FirstContentView : ContentView
    {
        public FirstContentView(Context context) : base(context)
        {
            DescriptionTextView.SetTypeface(null, TypefaceStyle.Bold);
        }
    }
}
