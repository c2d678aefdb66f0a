/*
 * Feeds a grouped RecyclerView of policies, where each entry of Data is one group: its Group
 * supplies a header title and its Items are the policy rows beneath it. Section rows get a
 * MyPolicyHeaderViewHolder. Item rows get a MyPolicyViewHolder that carries the adapter's
 * Navigator, so a tap can open the policy's details.
 */
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyPoliciesAdapter : BaseSubHeaderRecyclerViewAdapter<Policy>
    {
        public override bool GroupEnabled => true;

        public MyPoliciesAdapter(INavigator navigator, Context context) : base(context)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // Section picks the group and Row picks the policy within it. If the group has no
            // Items list, data is null, and the holder clears its view model's policy but does not
            // rewrite its text.
            var data = Data.ElementAt(position.Section).Items?.ElementAt(position.Row);
            var viewHolder = holder as MyPolicyViewHolder;
            viewHolder.UpdateData(data);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MyPolicyItem, parent, false);

            return new MyPolicyViewHolder(view)
            {
                Navigator = Navigator
            };
        }

        protected override void BindSectionViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var data = Data.ElementAt(position);
            // The header icon comes from the group's first policy, so every policy in a group is
            // shown under the icon of item 0.
            var productIconUrl = data?.Items?[0].ProductIconURL;
            
            var viewHolder = holder as MyPolicyHeaderViewHolder;
            viewHolder.UpdateData(productIconUrl, data.Group.Title);
        }

        protected override RecyclerView.ViewHolder GetSectionViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MyPolicyHeaderItem, parent, false);

            return new MyPolicyHeaderViewHolder(view);
        }
    }
}
