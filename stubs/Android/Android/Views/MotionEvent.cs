// Stands in for android.view.MotionEvent; the stand-in device has no touch screen, so none is
// ever dispatched.
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        private MotionEvent()
        {
        }
    }
}
