/*
 * Shows documents as a flat RecyclerView list. Each row is inflated from the document item layout,
 * given this adapter's navigator, and bound to the document at its position.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NonGroupMyDocumentAdapter : RecyclerView.Adapter
    {
        public List<Document> Documents { get; set; }
        public INavigator Navigator { get; set; }

        /// <summary>
        /// A null list counts as zero rows, so the adapter can be attached before any documents are
        /// assigned.
        /// </summary>
        public override int ItemCount => Documents?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions at or past the end are skipped. For example, position 5 with 5 documents
            // binds nothing.
            if (position >= Documents.Count) return;

            var document = Documents[position];

            var viewHolder = holder as MyDocumentViewHolder;
            viewHolder.UpdateData(document);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.mydocument_item_layout, parent, false);

            var viewHolder = new MyDocumentViewHolder(view)
            {
                Navigator = Navigator
            };
            return viewHolder;
        }
    }
}
