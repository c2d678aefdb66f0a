// Stands in for Android.Content.PM.PackageInfoFlags.
namespace Android.Content.PM
{
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 65536
    }
}
