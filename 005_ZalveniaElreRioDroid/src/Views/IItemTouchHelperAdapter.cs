/*
 * Receives item moves between two positions and the dismissal of an item at one position.
 */
namespace Zalvenia.ElreRio.Droid.Views
{
    public interface IItemTouchHelperAdapter
    {
        bool OnItemMove(int fromPosition, int toPosition);
        void OnItemDismiss(int position);
    }
}
