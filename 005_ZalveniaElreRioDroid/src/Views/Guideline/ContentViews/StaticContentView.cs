using Android.Content;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.ContentViews
{
    /// <summary>
    /// A guide page with one step: just its image and description.
    /// </summary>
    public class StaticContentView : ContentView
    {
        public StaticContentView(Context context) : base(context)
        {
        }
    }
}
