// Stands in for android.util.Log: a message goes to the standard error, as logcat's line.
namespace Android.Util
{
    public static class Log
    {
        public static int Warn(string tag, string msg)
        {
            System.Console.Error.WriteLine("W/" + tag + ": " + msg);
            return 0;
        }
    }
}
