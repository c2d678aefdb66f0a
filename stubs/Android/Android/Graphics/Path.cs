// Stands in for android.graphics.Path (only the type: the drawable toolbox binding names it).
namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
    }
}
