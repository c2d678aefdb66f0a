using System;

namespace Dorveza.Droid.Definition.Attributes
{
    /// <summary>
    /// A screen whose showing the Navigator keeps no back stack entry for, as a fragment
    /// transaction left off the back stack: going back from it skips the screen it was opened
    /// from, and going back from the next screen returns to it (a tab's first screen).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BackStackIgnoreAttribute : Attribute
    {
    }
}
