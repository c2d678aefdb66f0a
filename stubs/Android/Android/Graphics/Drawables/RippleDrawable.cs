// Stands in for android.graphics.drawable.RippleDrawable (only the type: the drawable toolbox binding
// names it).
namespace Android.Graphics.Drawables
{
    public class RippleDrawable : Drawable
    {
    }
}
