// Stands in for android.view.MotionEvent: what a touch did (down, then up for a tap) and where;
// the stand-in device draws nothing, so the point is the one it was given.
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
        }

        public MotionEventActions Action { get; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaState metaState) => new MotionEvent(action, x, y);

        public float GetX() => _x;

        public float GetY() => _y;
    }
}
