// Stands in for Mono.Android's Android.App.ApplicationAttribute: marks the app's Application class.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
    }
}
