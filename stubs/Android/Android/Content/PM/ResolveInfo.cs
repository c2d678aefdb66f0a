// Stands in for android.content.pm.ResolveInfo: an activity that answers an intent.
namespace Android.Content.PM
{
    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }
}
