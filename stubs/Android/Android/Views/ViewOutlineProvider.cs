// Stands in for android.view.ViewOutlineProvider: gives a view's outline (nothing is drawn).
namespace Android.Views
{
    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public abstract void GetOutline(View view, Android.Graphics.Outline outline);
    }
}
