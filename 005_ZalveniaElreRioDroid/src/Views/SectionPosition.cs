/*
 * Marks whether a section sits at the top or the bottom.
 */
namespace Zalvenia.ElreRio.Droid.Views
{
    public enum SectionPosition
    {
        Top,
        Bottom
    }
}
