/*
 * Fills the header of one grouped-claims section. The title comes from the group's title. The
 * subtitle says how long ago the newest claim in the group was submitted. It uses the
 * completed-claim template when the title equals the Completed resource string, and the
 * submitted-claim template for any other title. Both text views are looked up on first use and
 * cached in their fields.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Helpers;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentClaimHeaderViewHolder : BaseViewHolder<GroupSections<Claim>>
    {
        AppCompatTextView _titleTextView;
        AppCompatTextView _subTitleTextView;

        /// <summary>
        /// Looked up lazily from ItemView and cached, so repeated binds of a recycled holder skip
        /// FindViewById.
        /// </summary>
        AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_title));
        AppCompatTextView SubTitleTextView => _subTitleTextView ?? (_subTitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_see_all));

        public AgentClaimHeaderViewHolder(View itemView) : base(itemView)
        {
        }

        public override void UpdateData(GroupSections<Claim> model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                TitleTextView.Text = model.Group.Title;
                // The title is compared with the localized Completed string, so the branch follows
                // the display text and not any group id.
                if (model.Group.Title.Equals(AppResources.Completed))
                {
                    // With null or zero items the subtitle is not written, so it keeps whatever
                    // text it had before.
                    if (model.Items != null && model.Items.Count > 0)
                    {
                        // Sorting newest-first makes datas[0] the latest SubmittedDate, and the
                        // count check above guarantees that index exists. For example, dates 3, 10
                        // and 7 sort to 10, 7, 3 and the subtitle uses 10.
                        var datas = model.Items.OrderByDescending(arg => arg.SubmittedDate).ToList();
                        SubTitleTextView.Text = string.Format(AppResources.CompletedClaimTemplate, datas[0].SubmittedDate.TimeAgo());
                    }
                }
                else
                {
                    if (model.Items != null && model.Items.Count > 0)
                    {
                        var datas = model.Items.OrderByDescending(arg => arg.SubmittedDate).ToList();
                        SubTitleTextView.Text = string.Format(AppResources.SubmittedClaimTemplate, datas[0].SubmittedDate.TimeAgo());
                    }
                }
            }
        }
    }
}
