/*
 * Binds one row of the user's claim list. UpdateData gives the claim to a MyClaimItemViewModel,
 * then copies its product name, agent name and expiry date into three text views. Tapping the row
 * runs the view model's claim-details navigation command.
 */
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyClaimViewHolder : BaseViewHolder<Claim,
        MyClaimItemViewModel>
    {
        private AppCompatTextView _productTextView;
        private AppCompatTextView _agentNameTextView;
        private AppCompatTextView _dateTextView;

        /// <summary>
        /// The lookup runs once per holder, and the view is then cached in the backing field.
        /// </summary>
        private AppCompatTextView ProductTextView =>
            _productTextView ?? (_productTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.productTextView));

        private AppCompatTextView AgentNameTextView =>
            _agentNameTextView ?? (_agentNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentNameTextView));

        private AppCompatTextView DateTextView =>
            _dateTextView ?? (_dateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.dateTextView));

        public MyClaimViewHolder(View itemView) :
            base(itemView)
        {
            // A tap is ignored while ViewModel is null. No parameter is passed, so the view model
            // acts on the claim last set by UpdateData.
            itemView.Click += (sender, e) =>
            {
                ViewModel?.NavigateToClaimDetailsCommand.Execute(null);
            };
        }

        public override void UpdateData(Claim model)
        {
            // This is set even for a null claim. In that case the text views below keep the values
            // from the row's previous use.
            ViewModel.Claim = model;
            if (model != null)
            {
                ProductTextView.Text = ViewModel.ProductName;
                AgentNameTextView.Text = ViewModel.AgentName;
                DateTextView.Text = ViewModel.ExpiryDate;
            }
        }
    }
}
