using System;
using System.Threading;

namespace Dorveza.Core.Helpers
{
    /// <summary>
    /// Runs work on the UI thread. It keeps the synchronization context of the thread that creates
    /// it, so the host creates it on its UI thread and registers that instance; a platform may
    /// register its own (on Android, Dorveza.Droid's DispatcherHelperImpl).
    /// </summary>
    public class DispatcherHelper
    {
        private readonly SynchronizationContext _uiContext;

        public DispatcherHelper()
        {
            _uiContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Runs the action at once when already on the UI thread (or when there is none to post
        /// to), otherwise posts it there.
        /// </summary>
        public virtual void RunOnUIThread(Action action)
        {
            if (action == null)
            {
                return;
            }
            if (_uiContext == null || SynchronizationContext.Current == _uiContext)
            {
                action();
            }
            else
            {
                _uiContext.Post(_ => action(), null);
            }
        }
    }
}
