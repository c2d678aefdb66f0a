/*
 * Lists URL items in a RecyclerView: each row is inflated from the item layout and bound by
 * position through a URLListViewHolder, which shows the item's title. URLItem holds only a title
 * and a click action.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System.Collections.Generic;
    using System.Linq;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Zalvenia.ElreRio.Core.Models;

    public class URLListAdapter : RecyclerView.Adapter
    {
        public IEnumerable<URLItem> Urls { get; set; }
        /// <summary>
        /// A null Urls gives zero rows; Count() enumerates the sequence each time it is called.
        /// </summary>
        public override int ItemCount => Urls?.Count() ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewholder = holder as URLListViewHolder;
            // The item is found by position with ElementAt, so Urls must not change between
            // counting and binding.
            viewholder.UpdateData(Urls.ElementAt(position));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with no parent drops the layout parameters from the XML, so they are set
            // by hand here to make each row full width and as tall as its content.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_url_text, null, false);
            view.LayoutParameters = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            return new URLListViewHolder(view);
        }
    }

    public class URLItem
    {
        public string Title { get; set; }
        public System.Action Handler { get; set; }
    }
}
