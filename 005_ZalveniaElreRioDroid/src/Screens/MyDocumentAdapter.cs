/*
 * Shows documents grouped into sections in a RecyclerView, with a sub-header row above each group,
 * by filling in the item and section callbacks of its base adapter. Item rows are inflated from
 * the document item layout into MyDocumentViewHolder, and section rows into
 * MyDocumentSubHeaderViewHolder, which displays the group's title. Both kinds of holder get the
 * navigator passed to the constructor.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;
using System.Linq;
namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentAdapter : BaseSubHeaderRecyclerViewAdapter<Document>
    {
        public override bool GroupEnabled => true;

        public MyDocumentAdapter(INavigator navigator, Context ctx) : base(ctx)
        {
            this.Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // Data is indexed by section and then by row. For example, Section 1, Row 2 is the
            // third document of the second group. A null group or a null Items list gives a null
            // document.
            var document = Data.ElementAt(position.Section)?.Items?.ElementAt(position.Row);
            // Holders of any other type are left unbound.
            if (holder is MyDocumentViewHolder viewHolder)
            {
                viewHolder.UpdateData(document);
            }
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.mydocument_item_layout, parent, false);

            var viewHolder = new MyDocumentViewHolder(view)
            {
                Navigator = this.Navigator
            };
            return viewHolder;
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var subHeaderViewHolder = holder as MyDocumentSubHeaderViewHolder;
            // Section rows index Data directly by their position and show only that group's Title.
            subHeaderViewHolder.UpdateData(Data.ElementAt(position).Group.Title);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var sectionView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.mydocument_section_header_layout, parent, false);

            var sectionViewHolder = new MyDocumentSubHeaderViewHolder(sectionView)
            {
                Navigator = this.Navigator
            };
            return sectionViewHolder;
        }
    }
}
