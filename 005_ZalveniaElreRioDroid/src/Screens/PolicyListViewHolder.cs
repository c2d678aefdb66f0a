/*
 * Binds one Policy to a row that shows its policy code and registration number, both read from the
 * row's view model. Tapping the row runs the create-claim navigation.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PolicyListViewHolder : BaseViewHolder<Policy, PolicyListItemViewModel>
    {
        AppCompatTextView _policyID;
		AppCompatTextView _regNumber;
        AppCompatTextView PolicyId => _policyID ?? (_policyID = ItemView.FindViewById<AppCompatTextView>(Resource.Id.tv_policy_id));
		AppCompatTextView RegNumber => _regNumber ?? (_regNumber = ItemView.FindViewById<AppCompatTextView>(Resource.Id.tvReg));

        public PolicyListViewHolder(View itemView) : base(itemView)
        {
            // Wired once per holder. ViewModel is read at click time, so a recycled row acts on
            // the policy it shows at that moment.
            itemView.Click += (sender, e) => {
                ViewModel?.NavigateToCreateClaimCommand.Execute(null);
            };
        }

        public override void UpdateData(Policy model)
        {
            // Policy is assigned first; the two texts are then read back from the view model after
            // it holds this row's policy.
            ViewModel.Policy = model;

            PolicyId.Text = ViewModel.PolicyCode;
			RegNumber.Text = ViewModel.RegNumber;
        }
    }
}
