// Stands in for android.view.GestureDetector: tells gestures made of touch events; the stand-in
// device has no touch screen.
namespace Android.Views
{
    public class GestureDetector : Java.Lang.Object
    {
    }
}
