using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView
{
    /// <summary>
    /// Agents to tick. The ticked ones come first, in the order they were ticked; the others
    /// follow in the order of Items. A tap toggles the agent.
    /// </summary>
    public class SelectionAgentViewAdapter : RecyclerView.Adapter
    {
        private readonly List<Agent> _selectedItems = new List<Agent>();
        private IEnumerable<Agent> _items;

        /// <summary>
        /// Ticks that are no longer among the new items are dropped.
        /// </summary>
        public IEnumerable<Agent> Items
        {
            get => _items;
            set
            {
                _items = value;
                _selectedItems.RemoveAll(agent => value == null || !value.Contains(agent));
            }
        }

        public IEnumerable<string> SelectedAgentUserIds
        {
            get => _selectedItems.Select(agent => agent.UserId).ToList();
            set
            {
                _selectedItems.Clear();
                _selectedItems.AddRange(value?.Select(id => _items?.FirstOrDefault(agent => agent.UserId == id)).Where(agent => agent != null) ?? Enumerable.Empty<Agent>());
                NotifyDataSetChanged();
            }
        }

        private List<Agent> UnselectedItems => (_items ?? Enumerable.Empty<Agent>()).Where(agent => !_selectedItems.Contains(agent)).ToList();

        public override int ItemCount => _items?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (SelectionAgentViewHolder)holder;
            var isSelected = position < _selectedItems.Count;
            viewHolder.UpdateData(isSelected ? _selectedItems[position] : UnselectedItems[position - _selectedItems.Count]);
            viewHolder.IsSelected = isSelected;
            viewHolder.OnClick = () => OnItemClick(viewHolder, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_selection_agent, parent, false);
            return new SelectionAgentViewHolder(view, parent.Context);
        }

        protected virtual void OnItemClick(SelectionAgentViewHolder viewHolder, int position)
        {
            if (viewHolder.IsSelected)
            {
                HandleSelectedItem(GetItemPosition(position));
            }
            else
            {
                HandleUnselectedItem(GetItemPosition(position));
            }
        }

        /// <summary>
        /// The index of the row among the ticked agents, or among the others.
        /// </summary>
        protected int GetItemPosition(int position)
        {
            return position < _selectedItems.Count ? position : position - _selectedItems.Count;
        }

        /// <summary>
        /// Unticks the ticked agent at this index; it goes back to its place among the others.
        /// </summary>
        protected void HandleSelectedItem(int selectedIndex)
        {
            _selectedItems.RemoveAt(selectedIndex);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Ticks the unticked agent at this index.
        /// </summary>
        protected void HandleUnselectedItem(int unselectedIndex)
        {
            _selectedItems.Add(UnselectedItems[unselectedIndex]);
            NotifyDataSetChanged();
        }
    }
}
