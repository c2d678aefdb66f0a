/*
 * Displays a list of joint community cards in a RecyclerView and routes card actions to the agent
 * profile view model. Each holder opens the community's website when tapped and forwards add
 * requests to the view model with the item's agent reference number. VM must be assigned before
 * the first holder is created, because it is dereferenced while the holder is wired.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class JointCommunitiesAdapter : RecyclerView.Adapter
    {
        public AgentProfileFormViewModel VM;
        public List<JointCommunity> Items { get; set; }

        public JointCommunitiesAdapter()
        {

        }

        public override int ItemCount
        {
            get
            {
                // A null Items list counts as empty, so the list can be attached before its data
                // arrives.
                return Items == null ? 0 : Items.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as JointCommunityViewHolder;
            var item = Items[position];
            vh.UpdateData(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_joint_community_card, parent, false);
            var vh = new JointCommunityViewHolder(view, parent.Context);
            // The handler is bound to the view model instance held when the holder is created;
            // assigning a different VM later does not affect existing holders.
            vh.LinkWebSiteAction = this.VM.OpenUrl;
            vh.AddCommunityAction = (item, onSuccess) =>
            {
                this.VM.AddAgent(item.AgentRefNumber, onSuccess);
            };
            view.Click += (o, e) =>
            {
                // vh.Item is read at tap time, so a recycled holder opens the website of the item
                // it is currently bound to rather than the first one.
                this.VM?.OpenUrl(vh.Item.Website);
            };
            return vh;
        }
    }
}
