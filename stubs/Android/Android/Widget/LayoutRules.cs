// Stands in for Mono.Android's Android.Widget.LayoutRules (RelativeLayout's rules).
namespace Android.Widget
{
    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        /// <summary>
        /// Values 4 to 8, Android's align rules, have no member here.
        /// </summary>
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15
    }
}
