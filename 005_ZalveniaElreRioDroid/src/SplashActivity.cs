/*
 * Serves as the launcher entry point: OnCreate at once starts MainActivity, and NoHistory keeps
 * this activity off the back stack, so Back never returns to it.
 */
namespace Zalvenia.ElreRio.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;

    [Activity(Icon = "@mipmap/ic_launcher",
        Theme = "@style/MySplashTheme",
        MainLauncher = true,
        NoHistory = true,
        LaunchMode = LaunchMode.SingleTask, Exported = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(typeof(MainActivity));
        }
    }
}
