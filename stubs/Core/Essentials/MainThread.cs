// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): running work on the UI thread.
using System;
using System.Threading;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        /// <summary>
        /// Posts to the calling thread's synchronization context when it has one (a UI thread
        /// does); otherwise the action runs at once on the calling thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            var context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(_ => action(), null);
            }
            else
            {
                action();
            }
        }
    }
}
