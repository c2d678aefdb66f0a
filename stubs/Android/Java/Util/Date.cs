// Stands in for java.util.Date: milliseconds since the epoch.
namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date(long time)
        {
            Time = time;
        }

        public long Time { get; }
    }
}
