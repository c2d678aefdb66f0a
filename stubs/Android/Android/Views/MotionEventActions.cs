// Stands in for the action constants of android.view.MotionEvent (ACTION_DOWN, ACTION_UP).
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }
}
