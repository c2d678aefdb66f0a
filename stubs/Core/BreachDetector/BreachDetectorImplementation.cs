// Stands in for Plugin.BreachDetector (not served here): checks that run on any host.
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Plugin.BreachDetector
{
    public class BreachDetectorImplementation : IBreachDetector
    {
        /// <summary>
        /// Places where a rooted Android device keeps the su binary.
        /// </summary>
        private static readonly string[] _suPaths =
        {
            "/system/bin/su", "/system/xbin/su", "/sbin/su", "/system/sd/xbin/su",
            "/system/bin/failsafe/su", "/data/local/su", "/data/local/bin/su", "/data/local/xbin/su",
            "/su/bin/su", "/system/app/Superuser.apk"
        };

        /// <summary>
        /// Rooted when any su binary or the Superuser app is present.
        /// </summary>
        public bool? IsRooted()
        {
            return _suPaths.Any(File.Exists);
        }

        /// <summary>
        /// No emulator build properties can be read off a device here, so none is reported.
        /// </summary>
        public bool? IsRunningOnVirtualDevice()
        {
            return false;
        }

        public bool? InDebugMode()
        {
            return Debugger.IsAttached;
        }
    }
}
