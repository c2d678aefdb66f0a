/*
 * Fills one list row from a Quote. The constructor looks up the row's text views and hooks its
 * click. UpdateData hands the quote to the item view model and copies the premium, insurer name
 * and comment text into the views. It hides the name and comment views when they are empty. A
 * click runs the view model's navigation command.
 */
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentQuoteViewHolder : BaseViewHolder<Quote, AgentQuotesItemViewModel>
    {
        private AppCompatTextView _tvProductCategory, _tvPremium, _tvDesc, _tvComment;

        public AgentQuoteViewHolder(View view)
            : base(view)
        {
            InitViews(view);
            InitEvents(view);
        }

        public override void UpdateData(Quote model)
        {
            base.UpdateData(model);

            // Set datas
            if (model != null)
            {
                // The display properties read below come from this quote, so it must be set first.
                ViewModel.Quote = model;

                _tvPremium.Text = ViewModel.QuotePremium;

                _tvProductCategory.Text = ViewModel.InsuserName;
                // An empty or null name collapses the view, so no blank line takes space.
                _tvProductCategory.Visibility = string.IsNullOrEmpty(ViewModel.InsuserName) ? ViewStates.Gone : ViewStates.Visible;

                _tvDesc.Text = ViewModel.QuoteComment;
                _tvDesc.Visibility = string.IsNullOrEmpty(ViewModel.QuoteComment) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        private void InitViews(View view)
        {
            _tvProductCategory = view.FindViewById<AppCompatTextView>(Resource.Id.tvProductCategory);
            _tvDesc = view.FindViewById<AppCompatTextView>(Resource.Id.tvDesc);
            _tvPremium = view.FindViewById<AppCompatTextView>(Resource.Id.tvPremium);
            _tvComment = view.FindViewById<AppCompatTextView>(Resource.Id.tvComment);

            // This view only holds a fixed caption, and the comment text itself goes to _tvDesc.
            _tvComment.Text = AppResources.Comments + ": ";
        }

        private void InitEvents(View view)
        {
            // Item clicked
            view.Click += (sender, e) =>
            {
                // The null-conditional means a click with no view model does nothing.
                ViewModel?.NavigateToQuoteDetailsCommand.Execute(null);
            };
        }
    }
}
