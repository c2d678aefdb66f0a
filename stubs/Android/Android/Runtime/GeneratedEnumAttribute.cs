// Stands in for Mono.Android's Android.Runtime.GeneratedEnumAttribute (a marker).
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }
}
