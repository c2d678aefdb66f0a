// Stands in for android.content.pm.ActivityInfo.
namespace Android.Content.PM
{
    public class ActivityInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }
}
