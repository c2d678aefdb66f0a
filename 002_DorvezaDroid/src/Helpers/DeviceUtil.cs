/*
 * Reads the device's API level by parsing the Build.VERSION.Sdk string into an int; ImageUtils
 * uses it to gate its EGL texture-size query.
 */
using Android.OS;
using System;
namespace Dorveza.Droid.Helpers
{
    /// <summary>
    /// Information about device and software
    /// </summary>
    public class DeviceUtil
    {
        public static int DeviceOsVersion
        {
            get
            {
                var sdk = Build.VERSION.Sdk;
                int os_version = -1;
                Int32.TryParse(sdk, out os_version);
                return os_version;
            }
        }
    }
}
