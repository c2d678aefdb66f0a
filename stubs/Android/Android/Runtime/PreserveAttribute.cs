// Stands in for Mono.Android's PreserveAttribute: keeps members from the linker (no linker runs here).
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}
