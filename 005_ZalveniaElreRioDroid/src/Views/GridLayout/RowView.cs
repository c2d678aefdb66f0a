using Android.Content;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// One row of a grid; its cells share the width equally.
    /// </summary>
    public class RowView : LinearLayout
    {
        public RowView(Context context) : base(context)
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
