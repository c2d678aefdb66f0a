// Stands in for android.graphics.drawable.GradientDrawable (only the types: the drawable
// toolbox binding names them).
namespace Android.Graphics.Drawables
{
    public class GradientDrawable : Drawable
    {
        public sealed class Orientation : Java.Lang.Object
        {
            private Orientation()
            {
            }
        }
    }
}
