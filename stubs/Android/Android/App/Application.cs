// Stands in for android.app.Application: the app's process-wide context. ActivityThread creates
// it (the [Application] subclass when the app has one) before the first activity.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application() : base(null)
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(null)
        {
        }

        /// <summary>
        /// The running application, set when ActivityThread starts it.
        /// </summary>
        public static Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }
    }
}
