// Stands in for Android.Content.ActivityFlags (Intent.FLAG_*).
using System;

namespace Android.Content
{
    /// <summary>
    /// Only five of Android's intent flags are here, with Android's values.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        ClearTop = 67108864,
        NewTask = 268435456,
        ClearTask = 32768
    }
}
