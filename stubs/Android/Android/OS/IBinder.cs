// Stands in for android.os.IBinder, here only a window's token.
namespace Android.OS
{
    public interface IBinder
    {
    }
}
