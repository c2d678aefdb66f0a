/*
 * Fills a read-only policy screen from the Policy passed to the constructor, not from view model
 * state. OnCreatedView sets the row titles and the remove button. After the base load, LoadData
 * writes each row from the policy, lists the document file names and gives the question list an
 * adapter built by the view model from the policy content. Clicking a document name opens that
 * document's URL through the view model, and the remove button asks the view model to delete the
 * policy.
 */
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.DynamicItemsView;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Shows one policy's fields, documents and question answers read-only, with a button that
    /// deletes the policy through the view model.
    /// </summary>
    public class PolicyDetailsFragment : BaseFragment<PolicyDetailsViewModel>
    {
        /// <summary>
        /// Day without a leading zero, abbreviated month name from the current culture, and a
        /// four-digit year.
        /// </summary>
        private const string DateFormat = "d MMM yyyy";

        /// <summary>
        /// Set once in the constructor and read by every later step; LoadData returns early when it
        /// is null.
        /// </summary>
        private readonly Policy _policy;

        protected override int LayoutResource => Resource.Layout.fragment_policy_details;

        /// <summary>
        /// The policy comes through the constructor, so the arg given to LoadData is not used for
        /// it.
        /// </summary>
        public PolicyDetailsFragment(Policy policy)
        {
            _policy = policy;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            RemoveButton.Text = AppResources.Remove;
            RemoveButton.WithDeleteStyle();
            CompanyPolicyNumberDetailItemView.Title = AppResources.CompanyPolicyNumber;
            PremiumDetailItemView.Title = AppResources.Premium;
            PremiumTypeDetailItemView.Title = AppResources.PremiumType;
            InsurerDetailItemView.Title = AppResources.Insurer;
            ProductNameDetailItemView.Title = AppResources.ProductName;
            ProductTypeDetailItemView.Title = AppResources.ProductType;
            EffectiveDateDetailItemView.Title = AppResources.EffectiveDate;
            DocumentsDetailItemView.Title = AppResources.Documents;
            PaymentTermDetailItemView.Title = AppResources.PaymentTerm;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Without a policy only the titles from OnCreatedView show, and no question adapter is
            // set.
            if (_policy == null)
            {
                return;
            }

            CompanyPolicyNumberDetailItemView.SetItem(_policy.CompanyPolicyNumber);
            // The template gets the premium as its only argument, so it decides where the currency
            // unit goes and how the number is formatted.
            PremiumDetailItemView.SetItem(string.Format(AppResources.PremiumWithCurrencyUnitTemplate, _policy.Premium));
            PremiumTypeDetailItemView.SetItem(ViewModel.GetLocalizedPremiumTypeValue(_policy.PremiumType));
            InsurerDetailItemView.SetItem(_policy.InsurerName);
            ProductNameDetailItemView.SetItem(_policy.ProductName);
            ProductTypeDetailItemView.SetItem(_policy.ProductType);
            // PaymentTerm is shown by its plain ToString, not localized.
            PaymentTermDetailItemView.SetItem(_policy.PaymentTerm.ToString());
            // Shown as a range, start date then expiry date, both in DateFormat and joined by a
            // spaced hyphen.
            EffectiveDateDetailItemView.SetItem(_policy.StartDate.ToString(DateFormat) + " - " + _policy.ExpiryDate.ToString(DateFormat));
            // Document names keep the order of _policy.Documents, since a click is mapped back by
            // its position.
            DocumentsDetailItemView.SetItems(_policy.Documents?.Select(doc => doc.FileName));
            // A new adapter is built on each LoadData, holding the questions the view model
            // generates from the policy's Content.
            DynamicDetailItemView.SetAdapter(new InsuranceItemAdapter
            {
                Items = ViewModel.GenerateQuestions(_policy.Content)
            });
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Both handlers are removed in UnregisterEvents with the same method references.
            DocumentsDetailItemView.OnItemClicked += OnDocumentsDetailItemViewItemClicked;
            RemoveButton.Click += OnRemoveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            DocumentsDetailItemView.OnItemClicked -= OnDocumentsDetailItemViewItemClicked;
            RemoveButton.Click -= OnRemoveButtonClick;
        }

        private void OnRemoveButtonClick(object sender, System.EventArgs e)
        {
            // The view model gets the policy object itself rather than an id.
            ViewModel.DeletePolicy(_policy);
        }

        /// <summary>
        /// e is the clicked row's position among the names set in LoadData, and so also the index
        /// into _policy.Documents; with a null policy the whole `?.` chain yields null and nothing
        /// happens.
        /// </summary>
        private void OnDocumentsDetailItemViewItemClicked(object sender, int e)
        {
            var document = _policy?.Documents[e];
            if (document != null)
            {
                // Only the file URL is passed to the view command.
                ViewModel.ViewDocumentCommand.Execute(document.FileUrl);
            }
        }

        /// <summary>
        /// Empty because the screen shows the fixed policy, not view model properties that change.
        /// </summary>
        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Each view property finds its view by id on first use and caches it in the matching field
        /// listed at the end.
        /// </summary>
        protected DetailItemView CompanyPolicyNumberDetailItemView
            => _companyPolicyNumberDetailItemView ?? (_companyPolicyNumberDetailItemView = FindViewById<DetailItemView>(Resource.Id.policy_number_detail));
        protected DetailItemView PremiumDetailItemView
            => _premiumDetailItemView ?? (_premiumDetailItemView = FindViewById<DetailItemView>(Resource.Id.premium_container));
        protected DetailItemView PremiumTypeDetailItemView
            => _premiumTypeDetailItemView ?? (_premiumTypeDetailItemView = FindViewById<DetailItemView>(Resource.Id.premium_type_container));
        protected DetailItemView InsurerDetailItemView
            => _insurerDetailItemView ?? (_insurerDetailItemView = FindViewById<DetailItemView>(Resource.Id.insurer_container));
        protected DetailItemView ProductTypeDetailItemView
            => _productTypeDetailItemView ?? (_productTypeDetailItemView = FindViewById<DetailItemView>(Resource.Id.product_type_container));
        protected DetailItemView ProductNameDetailItemView
            => _productNameDetailItemView ?? (_productNameDetailItemView = FindViewById<DetailItemView>(Resource.Id.product_name_container));
        protected DetailItemView EffectiveDateDetailItemView
            => _effectiveDateDetailItemView ?? (_effectiveDateDetailItemView = FindViewById<DetailItemView>(Resource.Id.effective_date_container));
        protected DetailItemView DocumentsDetailItemView
            => _documentsDetailItemView ?? (_documentsDetailItemView = FindViewById<DetailItemView>(Resource.Id.documents_container));
        protected DetailItemView PaymentTermDetailItemView
            => _paymentTermDetailItemView ?? (_paymentTermDetailItemView = FindViewById<DetailItemView>(Resource.Id.payment_term_container));
        protected DynamicItemsView DynamicDetailItemView
            => _dynamicDetailItemView ?? (_dynamicDetailItemView = FindViewById<DynamicItemsView>(Resource.Id.policy_questions_container));
        protected AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.remove_button));

        /// <summary>
        /// Backing caches for the view properties above; each is null until first accessed.
        /// </summary>
        private DetailItemView _companyPolicyNumberDetailItemView;
        private DetailItemView _premiumDetailItemView;
        private DetailItemView _premiumTypeDetailItemView;
        private DetailItemView _insurerDetailItemView;
        private DetailItemView _productTypeDetailItemView;
        private DetailItemView _productNameDetailItemView;
        private DetailItemView _effectiveDateDetailItemView;
        private DetailItemView _documentsDetailItemView;
        private DetailItemView _paymentTermDetailItemView;
        private DynamicItemsView _dynamicDetailItemView;
        private AppCompatButton _removeButton;
    }
}
