using System;

namespace Dorveza.Droid.Definition.Attributes
{
    /// <summary>
    /// A screen that the Navigator does not keep on its back stack: going back from the next
    /// screen skips it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BackStackIgnoreAttribute : Attribute
    {
    }
}
