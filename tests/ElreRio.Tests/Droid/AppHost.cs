using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Microsoft.Practices.ServiceLocation;
using Microsoft.AspNetCore.Builder;
using Zalvenia.ElreRio.Core;

namespace ElreRio.Tests.Droid
{
    /// <summary>
    /// The app as the device stand-in runs it: its SplashActivity launched against the server
    /// stand-in, which ServiceConfig reaches through ELRERIO_SERVICE_URL, each time as a fresh
    /// install, with no data left from an earlier launch.
    /// </summary>
    public sealed class AppHost
    {
        private static readonly Lazy<WebApplication> _server = new Lazy<WebApplication>(() =>
        {
            var server = ElreRio.Server.Program.Start("--urls", "http://127.0.0.1:0");
            System.Environment.SetEnvironmentVariable("ELRERIO_SERVICE_URL", server.Urls.First());
            return server;
        });

        public AppHost()
        {
            _ = _server.Value;
            Thread = ActivityThread.Launch(typeof(Zalvenia.ElreRio.Droid.MainActivity).Assembly, freshInstall: true);
            Pump();
        }

        public ActivityThread Thread { get; }

        /// <summary>
        /// The key of the screen the app's navigator shows.
        /// </summary>
        public ScreenKey Screen => (ScreenKey)ServiceLocator.Current.GetInstance<INavigator>().CurrentPageKey;

        /// <summary>
        /// Runs the UI thread's queue until the condition holds (or, without one, until the queue
        /// has stayed empty a moment), for at most ten seconds; what is queued runs at least once.
        /// </summary>
        public void Pump(Func<bool> until = null)
        {
            var watch = Stopwatch.StartNew();
            var idle = 0;
            do
            {
                var before = watch.Elapsed;
                Looper.MainLooper.RunPending();
                idle = watch.Elapsed - before < TimeSpan.FromMilliseconds(1) ? idle + 1 : 0;
                System.Threading.Thread.Sleep(20);
            }
            while (watch.Elapsed < TimeSpan.FromSeconds(10) && (until == null ? idle < 5 : !until()));
        }

        /// <summary>
        /// The shown view with the id name, in the topmost window that has it.
        /// </summary>
        public View View(string idName)
        {
            var id = ResourceIdManager.GetId("id", idName);
            return Thread.Windows.Reverse().Select(w => w.FindViewById(id)).FirstOrDefault(v => v != null);
        }
    }
}
