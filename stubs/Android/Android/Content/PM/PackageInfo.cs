// Stands in for android.content.pm.PackageInfo: an installed package's name and version.
namespace Android.Content.PM
{
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }
}
