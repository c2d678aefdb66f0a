// Stands in for Android.Content.ActivityFlags (Intent.FLAG_*).
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2
    }
}
