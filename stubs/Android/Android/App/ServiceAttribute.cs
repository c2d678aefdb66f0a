// Stands in for Mono.Android's ServiceAttribute: declares a service in the manifest.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }

        public string Name { get; set; }
    }
}
