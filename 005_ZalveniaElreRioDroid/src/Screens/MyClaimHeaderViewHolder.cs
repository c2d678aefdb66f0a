/*
 * Fills a group header in the user's claim list. The title is the group's title. The subtitle says
 * how long ago the newest claim in the group was submitted. It uses the completed template when
 * the title equals the localized Completed string, and the submitted template otherwise.
 */
using System;
using System.Linq;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyClaimHeaderViewHolder : BaseViewHolder<GroupSections<Claim>>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _subTitleTextView;

        /// <summary>
        /// Both views are found once and cached. They use the agentClaim IDs from the header layout
        /// the adapter inflates.
        /// </summary>
        private AppCompatTextView TitleTextView =>
            _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentClaimTitleTextView));

        private AppCompatTextView SubTitleTextView =>
            _subTitleTextView ?? (_subTitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentClaimSubTitleTextView));

        public MyClaimHeaderViewHolder(View itemView) : base(itemView) { }

        public override void UpdateData(GroupSections<Claim> model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                TitleTextView.Text = model.Group.Title;

                // string.Equals compares ordinally and case-sensitively, so only an exact match
                // with AppResources.Completed selects the completed wording.
                if (model.Group.Title.Equals(AppResources.Completed))
                {
                    // Null or empty Items leaves the subtitle untouched, so a recycled header
                    // keeps its old subtitle.
                    if (model.Items != null && model.Items.Count > 0)
                    {
                        // Sorting newest first puts the latest claim at index 0. For example,
                        // claims submitted 5 days and 2 days ago yield the 2-day one for TimeAgo.
                        var claims = model.Items.OrderByDescending(arg => arg.SubmittedDate).ToList();

                        SubTitleTextView.Text = string.Format(AppResources.CompletedClaimTemplate,
                            DateTimeHelper.TimeAgo(claims[0].SubmittedDate));
                    }
                }
                else
                {
                    if (model.Items != null && model.Items.Count > 0)
                    {
                        // The same newest-first pick as the completed branch, but formatted with
                        // the submitted template.
                        var claims = model.Items.OrderByDescending(arg => arg.SubmittedDate).ToList();

                        SubTitleTextView.Text = string.Format(AppResources.SubmittedClaimTemplate,
                            DateTimeHelper.TimeAgo(claims[0].SubmittedDate));
                    }
                }
            }
        }
    }
}
