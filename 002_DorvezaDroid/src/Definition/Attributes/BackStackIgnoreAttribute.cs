using System;

namespace Dorveza.Droid.Definition.Attributes
{
    /// <summary>
    /// A screen that starts a part of the app (a tab's or a container's first screen): navigating
    /// to it while the back stack holds it, as a tab selected again does, drops it and the screens
    /// above it instead of stacking it again, so going back from it leaves that part.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BackStackIgnoreAttribute : Attribute
    {
    }
}
