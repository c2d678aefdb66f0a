// Stands in for Mono.Android's Android.App.PendingIntentFlags.
using System;

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        UpdateCurrent = 134217728,
        Immutable = 67108864
    }
}
