using System;

namespace Dorveza.Droid.Definition.Attributes
{
    /// <summary>
    /// A screen that starts the Navigator's back stack anew: navigating to it forgets the screens
    /// before, so back from it leaves the navigator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BackStackRootAttribute : Attribute
    {
    }
}
