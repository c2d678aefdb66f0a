// Stands in for Android's DecorView: the root of a window, holding the android:id/content frame.
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    internal class DecorLayout : FrameLayout
    {
        public DecorLayout(Context context, Window window) : base(context)
        {
            Window = window;
            AddView(new FrameLayout(context) { Id = Android.Resource.Id.Content }, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }

        public Window Window { get; }
    }
}
