/*
 * A sectioned policy list. Each entry in Data is a group with a Title and its own Items. Section
 * rows show the group title in a sub-header holder, and item rows pass one Policy to a
 * PolicyListViewHolder. Both kinds of holder receive the adapter's Navigator when they are
 * created.
 */
using Android.Support.V7.Widget;
using Android.Content;
using Zalvenia.ElreRio.Core.Models;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Helpers;
using System.Linq;
using Zalvenia.ElreRio.Droid.Views;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PolicyListAdapter : BaseSubHeaderRecyclerViewAdapter<Policy>
    {
        /// <summary>
        /// Reports to the base adapter that grouping is turned on.
        /// </summary>
        public override bool GroupEnabled => true;

        public PolicyListAdapter(INavigator navigator, Context ctx) : base(ctx)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, BaseSubHeaderRecyclerViewAdapter<Policy>.IndexPath position)
        {
            // ElementAt throws when Section or Row is out of range. The null-conditionals only
            // cover a null group or a null Items list, and then the holder gets null.
            var dataAtRow = Data.ElementAt(position.Section)?.Items?.ElementAt(position.Row);

            var item = holder as PolicyListViewHolder;
            // If the holder is not a PolicyListViewHolder, the cast gives null and the bind is
            // skipped.
            item?.UpdateData(dataAtRow);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_regnumber, parent, false);

            var holder = new PolicyListViewHolder(view)
            {
                Navigator = Navigator
            };

            return holder;
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as PolicyListSubHeaderViewHolder;
            // The sub-header receives only the group title string, not the group itself.
            item.UpdateData(Data.ElementAt(position).Group.Title);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_rc_subheader, parent, false);

            var holder = new PolicyListSubHeaderViewHolder(view)
            {
                Navigator = Navigator
            };

            return holder;
        }
    }
}
