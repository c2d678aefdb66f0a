/*
 * Shows one claim row in the agent's claim list. The adapter calls UpdateData with a claim, which
 * is handed to the row's MyClaimItemViewModel. The product, agent name and expiry text are then
 * read back from that view model, and tapping the row runs its claim-details navigation command.
 */
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentClaimViewHolder : BaseViewHolder<Claim,
        MyClaimItemViewModel>
    {
        private AppCompatTextView _productTextView;
        private AppCompatTextView _agentNameTextView;
        private AppCompatTextView _dateTextView;

        /// <summary>
        /// Each text view is looked up by ID on first access and cached in its field, so later
        /// reads skip FindViewById.
        /// </summary>
        private AppCompatTextView ProductTextView =>
            _productTextView ?? (_productTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentClaimProductTextView));

        private AppCompatTextView AgentNameTextView =>
            _agentNameTextView ?? (_agentNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentClaimAgentNameTextView));

        private AppCompatTextView DateTextView =>
            _dateTextView ?? (_dateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agentClaimDateTextView));

        public AgentClaimViewHolder(View itemView) :
            base(itemView)
        {
            // The null check on ViewModel means a tap before a view model exists does nothing. No
            // parameter is passed, so the only claim this holder gives the view model is the one
            // UpdateData last set.
            itemView.Click += (sender, e) =>
            {
                ViewModel?.NavigateToClaimDetailsCommand.Execute(null);
            };
        }

        public override void UpdateData(Claim model)
        {
            // This is assigned before the null check, so a null claim still reaches the view
            // model. In that case the text views keep whatever a recycled row showed before.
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
