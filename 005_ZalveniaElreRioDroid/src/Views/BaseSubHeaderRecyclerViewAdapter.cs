/*
 * Flattens a sequence of groups into one run of adapter positions. Each group takes its item count
 * plus one header row when GroupEnabled. GetRealPositionInList walks the groups, subtracting those
 * counts, to turn a position into a section and a row. GetItemViewType and OnBindViewHolder both
 * use it to route each position to the section hooks or the item hooks. Subclasses supply item
 * view holders and binding; the section hooks do nothing by default.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Adapter over grouped data. Each group is a section of rows; with GroupEnabled a header row
    /// stands before (Top) or after (Bottom) the section's items. View type 0 marks a header row,
    /// so subclasses give items other types.
    /// </summary>
    public abstract class BaseSubHeaderRecyclerViewAdapter<TModel> : RecyclerView.Adapter
    {
        private const int SectionViewType = 0;
        private const int ItemViewType = 1;

        public INavigator Navigator { get; set; }

        public IEnumerable<GroupSections<TModel>> Data { get; set; }

        public virtual bool GroupEnabled => false;

        public virtual SectionPosition SectionPosition => SectionPosition.Top;

        protected BaseSubHeaderRecyclerViewAdapter(Context context)
        {
        }

        /// <summary>
        /// Sum of each group's RowCount: groups of 2 and 3 items give 5, or 7 with GroupEnabled.
        /// Null Data gives 0.
        /// </summary>
        public override int ItemCount => Data?.Sum(RowCount) ?? 0;

        public override int GetItemViewType(int position)
        {
            // Every item row reports type 1, so GetItemViewHolder always receives 1 as its
            // viewType.
            return GetRealPositionInList(position).Row < 0 ? SectionViewType : ItemViewType;
        }

        /// <summary>
        /// Maps an adapter position to its section and its row in that section; a header row has
        /// Row -1.
        /// </summary>
        public IndexPath GetRealPositionInList(int position)
        {
            var section = 0;
            // Iterates Data directly, so Data must be set whenever a position is asked for.
            foreach (var group in Data)
            {
                var itemCount = group.Items?.Count ?? 0;
                if (position < RowCount(group))
                {
                    if (!GroupEnabled)
                    {
                        return new IndexPath(section, position);
                    }

                    if (SectionPosition == SectionPosition.Top)
                    {
                        // Top, with a 2-item group: position 0 is row -1 (the header), 1 is row 0,
                        // 2 is row 1, and 3 moves on to the next section.
                        return new IndexPath(section, position - 1);
                    }

                    // Bottom, with 2 items: positions 0 and 1 are rows 0 and 1, and position 2
                    // equals itemCount, so it is the header row -1.
                    return new IndexPath(section, position == itemCount ? -1 : position);
                }

                position -= RowCount(group);
                section++;
            }

            // A position past all rows returns the section after the last one with row -1, which
            // is treated as a header.
            return new IndexPath(section, -1);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var indexPath = GetRealPositionInList(position);
            if (indexPath.Row < 0)
            {
                BindSectionViewHolder(holder, indexPath.Section);
            }
            else
            {
                BindItemViewHolder(holder, indexPath);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The default GetSectionViewHolder returns null, so a subclass that enables groups has
            // to override it.
            return viewType == SectionViewType ? GetSectionViewHolder(parent, viewType) : GetItemViewHolder(parent, viewType);
        }

        protected abstract void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position);

        protected abstract RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType);

        /// <summary>
        /// Position is the section index. Only called when GroupEnabled.
        /// </summary>
        protected virtual void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
        }

        protected virtual RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            return null;
        }

        private int RowCount(GroupSections<TModel> group)
        {
            // Each group gets one extra row for its header, but only when GroupEnabled.
            return (group.Items?.Count ?? 0) + (GroupEnabled ? 1 : 0);
        }

        public class IndexPath
        {
            public int Section { get; }

            public int Row { get; }

            public IndexPath(int section, int row)
            {
                Section = section;
                Row = row;
            }
        }
    }
}
