/*
 * Agent list that keeps at most one pick. It remembers the picked position, and when a different
 * item is clicked it first releases the earlier pick through UnselectItem(0) and then handles the
 * new one.
 */
using Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IMAgentSelectionAdapter : SelectionAgentViewAdapter
    {
        private int? _selectedItemPosition;

        protected override void OnItemClick(SelectionAgentViewHolder viewHolder, int position)
        {
            if (viewHolder.IsSelected)
            {
                _selectedItemPosition = null;
                UnselectItem(position);
            }
            else
            {
                var itemTitlePosition = position;

                if (_selectedItemPosition != null)
                {
                    UnselectItem(0);

                    // Example: with 3 saved and a click at 2, the position becomes 1, which is
                    // saved and handled; a click at 5 stays 5.
                    if (itemTitlePosition <= _selectedItemPosition.Value)
                    {
                        itemTitlePosition--;
                    }
                }

                _selectedItemPosition = itemTitlePosition;
                HandleUnselectedItem(itemTitlePosition);
            }
        }

        private void UnselectItem(int position)
        {
            // The adapter position is mapped through GetItemPosition before it reaches
            // HandleSelectedItem.
            var itemPosition = GetItemPosition(position);

            HandleSelectedItem(itemPosition);
        }
    }
}
