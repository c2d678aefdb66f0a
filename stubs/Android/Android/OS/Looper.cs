// Stands in for android.os.Looper: the queue of one thread's posted work. The main looper belongs
// to the thread that starts the app (ActivityThread); work posted from other threads waits in its
// queue until that thread runs it (Loop, or RunPending between steps).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private bool _quit;

        private Looper(Thread thread)
        {
            Thread = thread;
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        internal bool IsCurrentThread => Thread == Thread.CurrentThread;

        /// <summary>
        /// Makes the calling thread the app's UI thread; as on Xamarin.Android, an await there
        /// resumes on it.
        /// </summary>
        public static void PrepareMainLooper()
        {
            MainLooper = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        public static Looper MyLooper() => MainLooper != null && MainLooper.IsCurrentThread ? MainLooper : null;

        /// <summary>
        /// Runs the calling thread's queue until Quit.
        /// </summary>
        public static void Loop()
        {
            var looper = MyLooper() ?? throw new InvalidOperationException("No Looper; Looper.PrepareMainLooper() wasn't called on this thread.");
            while (!looper._quit && looper._queue.TryTake(out var action, Timeout.Infinite))
            {
                action();
            }
        }

        public void Quit()
        {
            Post(() => _quit = true);
        }

        internal void Post(Action action) => _queue.Add(action);

        private class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                }
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        _looper.Post(() =>
                        {
                            try
                            {
                                d(state);
                            }
                            finally
                            {
                                done.Set();
                            }
                        });
                        done.Wait();
                    }
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>
        /// Runs what is queued now, on the calling thread, which must be this looper's.
        /// </summary>
        public void RunPending()
        {
            while (_queue.TryTake(out var action))
            {
                action();
            }
        }
    }
}
