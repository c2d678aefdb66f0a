// Stands in for android.graphics.drawable.StateListDrawable (only the type: the drawable toolbox binding
// names it).
namespace Android.Graphics.Drawables
{
    public class StateListDrawable : Drawable
    {
    }
}
