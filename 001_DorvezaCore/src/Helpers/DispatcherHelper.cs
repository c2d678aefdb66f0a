using System;

namespace Dorveza.Core.Helpers
{
    /// <summary>
    /// Runs work on the UI thread; each platform registers its implementation in the container
    /// (on Android, Dorveza.Droid's DispatcherHelperImpl).
    /// </summary>
    public abstract class DispatcherHelper
    {
        public abstract void RunOnUIThread(Action action);
    }
}
