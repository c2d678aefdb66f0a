/*
 * Binds the header of one renewal group. Its title is built from the group's title through
 * ManagedByTemplate, and its subtitle tells how long ago the group's newest renewal was modified.
 */
using System.Linq;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyRenewalHeaderViewHolder : BaseViewHolder<GroupSections<Renewal>>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _subTitleTextView;
        
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.title_text_view));
        
        private AppCompatTextView SubTitleTextView => _subTitleTextView ?? (_subTitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.sub_title_text_view));

        
        public MyRenewalHeaderViewHolder(View itemView) : base(itemView)
        {
        }

        public override void UpdateData(GroupSections<Renewal> model)
        {
            base.UpdateData(model);

            if (model != null)
            {
                TitleTextView.Text = string.Format(AppResources.ManagedByTemplate, model.Group.Title);

                // Sorting ModifiedAtUTC in descending order puts the latest change first, so
                // items[0] is the most recent renewal. For items modified one and three days ago,
                // the subtitle uses the one-day value.
                var items = model.Items.OrderByDescending(sort => sort.ModifiedAtUTC).ToList();
                
                SubTitleTextView.Text = string.Format(AppResources.SentRenewalTemplate, items[0].ModifiedAtUTC.TimeAgo());
            }
        }
    }
}
