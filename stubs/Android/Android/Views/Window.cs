// Stands in for android.view.Window (PhoneWindow): a decor view whose content frame
// (android:id/content) holds what SetContentView gives. The host lists the windows shown.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        private static readonly List<Window> _shown = new List<Window>();

        internal Window(Context context)
        {
            Context = context;
            DecorView = new DecorLayout(context, this);
        }

        public Context Context { get; }

        /// <summary>
        /// The dialog whose window this is, if any.
        /// </summary>
        internal App.Dialog Dialog { get; set; }

        public View DecorView { get; }

        internal ViewGroup ContentParent => (ViewGroup)DecorView.FindViewById(Android.Resource.Id.Content);

        internal IBinder Token { get; } = new Binder();

        internal bool IsShowing { get; private set; }

        /// <summary>
        /// Dialog windows now shown, oldest first.
        /// </summary>
        internal static IReadOnlyList<Window> Shown => _shown;

        public Drawable BackgroundDrawable { get; private set; }

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetLayout(int width, int height) => DecorView.LayoutParameters = new ViewGroup.LayoutParams(width, height);

        internal void SetContentView(View view)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        internal void SetShowing(bool showing, bool listed)
        {
            IsShowing = showing;
            _shown.Remove(this);
            if (showing && listed)
            {
                _shown.Add(this);
            }
        }
    }
}
