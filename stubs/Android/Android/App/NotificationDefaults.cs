// Stands in for Mono.Android's Android.App.NotificationDefaults.
using System;

namespace Android.App
{
    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1
    }
}
