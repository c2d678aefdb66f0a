// Stands in for android.os.Binder, here only a window's token.
namespace Android.OS
{
    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
