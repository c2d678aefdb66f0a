// Stands in for android.os.Bundle (saved state); the stand-in device never saves or restores an
// activity's state, so none is ever passed.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
