// The stand-in device: does the phone's part for the app. It starts the app as the launcher does
// (its Application, then its MainLauncher activity), shows the screen as text, and takes the
// user's input on standard input, one command a line, run on the app's UI thread:
//   show | tap VIEW | type VIEW TEXT | action VIEW | row VIEW N | pick VIEW N |
//   pick VIEW YYYY-MM-DD | drag VIEW N | back | push KEY=VALUE... | quit
// The app's data lasts from one run to the next; with --fresh the app starts as a fresh install.
// An exception that reaches the device stops the app, as on a phone.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;

namespace Device
{
    public static class Program
    {
        private const string AppAssembly = "Zalvenia.ElreRio.Droid";

        public static int Main(string[] args)
        {
            var exitCode = 0;
            var screen = new Screen(Console.Out);
            try
            {
                var thread = ActivityThread.Launch(Assembly.Load(args.FirstOrDefault(a => !a.StartsWith("--")) ?? AppAssembly), args.Contains("--fresh"));
                Looper.MainLooper.RunPending();
                screen.Print(thread);
                var handler = new Handler(Looper.MainLooper);
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                    {
                        var command = line;
                        handler.Post(() => Run(screen, thread, command, ref exitCode));
                    }

                    Looper.MainLooper.Quit();
                }) { IsBackground = true }.Start();
                Looper.Loop();
            }
            catch (Exception e)
            {
                Console.WriteLine("The app has stopped: " + e);
                return 1;
            }

            return exitCode;
        }

        private static void Run(Screen screen, ActivityThread thread, string line, ref int exitCode)
        {
            try
            {
                var output = new Commands(thread).Run(line);
                // What the command set going on the UI thread (a committed fragment transaction) runs
                // before the screen is shown.
                Looper.MainLooper.RunPending();
                if (output != null)
                {
                    Console.WriteLine(output);
                }

                if (thread.TopActivity == null)
                {
                    Console.WriteLine("(the app has closed)");
                    Looper.MainLooper.Quit();
                    return;
                }

                screen.Print(thread);
            }
            catch (Exception e)
            {
                Console.WriteLine("The app has stopped: " + e);
                exitCode = 1;
                Looper.MainLooper.Quit();
            }
        }
    }
}
