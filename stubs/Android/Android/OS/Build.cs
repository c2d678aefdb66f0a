// Stands in for android.os.Build: the stand-in device runs API level 28 (Android 9).
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public const string Sdk = "28";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }
}
