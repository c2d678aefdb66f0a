// Stands in for android.content.res.ColorStateList: colours by view state; a state set's colour
// applies when the view has all its states (a negative id: lacks it), the first match winning.
using System.Linq;

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        private readonly int[][] _states;
        private readonly int[] _colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            _states = states;
            _colors = colors;
        }

        public int DefaultColor => _colors.Length > 0 ? _colors[_colors.Length - 1] : 0;

        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (var i = 0; i < _states.Length; i++)
            {
                if (_states[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s)))
                {
                    return _colors[i];
                }
            }

            return defaultColor;
        }
    }
}
