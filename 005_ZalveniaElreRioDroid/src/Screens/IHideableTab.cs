/*
 * Lets a tab page expose and toggle whether its tab view is hidden.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    public interface IHideableTab
    {
        bool TabViewHidden { get; set; }
    }
}
