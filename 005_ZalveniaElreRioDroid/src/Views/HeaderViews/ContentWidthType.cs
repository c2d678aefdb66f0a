/*
 * Whether header content wraps its content or fills the parent width.
 */
namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    public enum ContentWidthType
    {
        WrapContent,
        MatchParent
    }
}
