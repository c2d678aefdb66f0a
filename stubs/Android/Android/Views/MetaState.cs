// Stands in for the meta key flags of android.view.KeyEvent that a key or touch event carries; the
// stand-in device has no keys to hold, so its events carry 0, none.
namespace Android.Views
{
    public enum MetaState
    {
    }
}
