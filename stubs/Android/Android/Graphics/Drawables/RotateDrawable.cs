// Stands in for android.graphics.drawable.RotateDrawable (only the type: the drawable toolbox binding
// names it).
namespace Android.Graphics.Drawables
{
    public class RotateDrawable : Drawable
    {
    }
}
