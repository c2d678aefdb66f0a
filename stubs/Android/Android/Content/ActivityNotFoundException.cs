// Stands in for android.content.ActivityNotFoundException: no activity on the device handles an
// intent (the stand-in device has only the app's own activities).
namespace Android.Content
{
    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
