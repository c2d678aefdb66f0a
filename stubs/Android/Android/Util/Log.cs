// Stands in for android.util.Log (only the type: the code names it and logs nothing through it).
namespace Android.Util
{
    public static class Log
    {
    }
}
