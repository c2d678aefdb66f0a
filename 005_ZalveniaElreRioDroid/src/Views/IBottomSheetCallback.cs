/*
 * Notifications for a bottom sheet's collapsed, expanded, half-expanded and dragging states.
 */
namespace Zalvenia.ElreRio.Droid.Views
{
    public interface IBottomSheetCallback
    {
        void OnCollapsed();
        void OnExpanded();
        void OnHalfExpanded();
        void OnDragging();
    }
}
