// Stands in for android.os.Environment: the device's shared storage is a folder under the
// system's temporary folder.
using System.IO;

namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(Path.GetTempPath(), "android-device", "sdcard"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(ExternalStorageDirectory, type);
    }
}
