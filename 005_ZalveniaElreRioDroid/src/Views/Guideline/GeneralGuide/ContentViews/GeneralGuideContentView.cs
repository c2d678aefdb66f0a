/*
 * Steps a guide page through a fixed array of drawable ids, showing one image per step, with
 * _current as the index of the image on screen.
 */
using Android.Content;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.GeneralGuide.ContentViews
{
    /// <summary>
    /// A general guide page that shows its drawables one after another, one per step.
    /// </summary>
    public class GeneralGuideContentView : ContentView
    {
        private readonly int[] _drawables;
        private int _current;

        public GeneralGuideContentView(Context context, int[] drawables) : base(context)
        {
            _drawables = drawables;
            // The page opens on the first drawable.
            ImageView.SetImageResource(_drawables[0]);
        }

        public override void ResetState()
        {
            _current = 0;
            ImageView.SetImageResource(_drawables[0]);
        }

        public override bool GoToNextState()
        {
            // With three drawables, the steps show indices 1 and 2, and then this returns false.
            if (_current + 1 >= _drawables.Length)
            {
                return false;
            }

            ImageView.SetImageResource(_drawables[++_current]);
            return true;
        }
    }
}
