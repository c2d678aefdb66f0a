/*
 * A RecyclerView adapter that shows a list of dependants. The fragment assigns Items and then
 * calls NotifyDataSetChanged. Each row inflates the dependant card layout into a
 * ProfileDependantsViewHolder, and binding passes the item at that position to the holder's
 * UpdateView.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileDependantsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The fragment replaces this with the view model's collection. The adapter does not watch
        /// the collection for changes, so callers must notify it after each update.
        /// </summary>
        public Dorveza.Core.Helpers.SmartCollection<Dependant> Items { get; set; }

        public override int ItemCount
        {
            get
            {
                // A null collection reports zero rows, so the list can be attached before any data
                // arrives.
                return Items != null ? Items.Count : 0;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_dependant_card, parent, false);
            var viewHolder = new ProfileDependantsViewHolder(view);

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var selectedItem= Items[position];
            // The cast relies on every holder coming from OnCreateViewHolder above.
            var recyclerHolder = holder as ProfileDependantsViewHolder;
            recyclerHolder.UpdateView(selectedItem);
        }
    }
}
