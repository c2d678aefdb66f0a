// Stands in for android.content.res.ColorStateList (only the type so far).
namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
    }
}
