// Stands in for Mono.Android.Export's Java.Interop.ExportAttribute: exposes a method to Java by
// name (here only a marker; ObjectAnimator finds such setters by reflection).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
