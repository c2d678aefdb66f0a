// Stands in for android.graphics.drawable.LayerDrawable (only the type: the drawable toolbox binding
// names it).
namespace Android.Graphics.Drawables
{
    public class LayerDrawable : Drawable
    {
    }
}
