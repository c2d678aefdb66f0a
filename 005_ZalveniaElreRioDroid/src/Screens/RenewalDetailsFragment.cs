/*
 * Shows a read-only detail screen for one renewal, with a delete button and tappable document
 * names. The renewal passed to the constructor is kept in _renewal. OnCreatedView sets the
 * localized row titles, and LoadData later copies the renewal's fields into those rows. Row views
 * are looked up by id on first use and cached in private fields. Taps on the document list and on
 * the delete button go to the view model, through handlers that RegisterEvents adds and
 * UnregisterEvents removes in matching pairs.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class RenewalDetailsFragment : BaseFragment<RenewalDetailsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_renewal_details;

        /// <summary>
        /// This is null only if the constructor received null. LoadData then fills nothing, and
        /// document taps are ignored.
        /// </summary>
        private Renewal _renewal;

        public RenewalDetailsFragment(Renewal renewal)
        {
            _renewal = renewal;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            Initialize();
        }

        /// <summary>
        /// Sets titles and the button style only; the values are filled in LoadData.
        /// </summary>
        private void Initialize()
        {
            RemoveButton.Text = AppResources.DeleteRenewal;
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
            if (_renewal != null)
            {
                // The policy number is shown as given. Unlike the request id on the quote screen,
                // there is no placeholder text when it is empty.
                CompanyPolicyNumberDetailItemView.SetItem(_renewal.CompanyPolicyNumber);
                // The premium uses the PremiumWithCurrencyUnitTemplate resource, not the
                // PremiumFormat template used on the quote screen, so the two screens can show
                // premiums differently.
                PremiumDetailItemView.SetItem(string.Format(AppResources.PremiumWithCurrencyUnitTemplate, _renewal.Premium));
                PremiumTypeDetailItemView.SetItem(ViewModel.GetLocalizedPremiumTypeValue(_renewal.PremiumType));
                // The insurer row shows the renewal's CompanyName.
                InsurerDetailItemView.SetItem(_renewal.CompanyName);
                ProductNameDetailItemView.SetItem(_renewal.ProductName);
                ProductTypeDetailItemView.SetItem(_renewal.ProductType);
                PaymentTermDetailItemView.SetItem(_renewal.PaymentTerm.ToString());
                // The start and expiry dates are each formatted with ViewModel.DateFormat and
                // joined by " - ", which gives one "start - expiry" line.
                string effectivedate = _renewal.StartDate.ToString(ViewModel.DateFormat) + " - " + _renewal.ExpiryDate.ToString(ViewModel.DateFormat);
                EffectiveDateDetailItemView.SetItem(effectivedate);
                // The file names keep the order of _renewal.Documents, so a tapped position is the
                // index of the same document in that list.
                var documents = _renewal.Documents.Select(doc => doc.FileName);
                DocumentsDetailItemView.SetItems(documents);
            }
        }

        /// <summary>
        /// Each handler added here is removed in UnregisterEvents. A second registration without
        /// removal would make one tap act twice.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            DocumentsDetailItemView.OnItemClicked += OnDocumentsDetailItemViewItemClicked;
            RemoveButton.Click += OnRemoveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            DocumentsDetailItemView.OnItemClicked -= OnDocumentsDetailItemViewItemClicked;
            RemoveButton.Click -= OnRemoveButtonClick;
        }

        /// <summary>
        /// Hands the shown renewal to the view model for deletion.
        /// </summary>
        private void OnRemoveButtonClick(object sender, System.EventArgs e)
        {
            ViewModel.DeleteRenewal(_renewal);
        }

        /// <summary>
        /// e is the tapped index. If there is no renewal, ?. gives null and nothing opens;
        /// otherwise the document's FileUrl goes to ViewDocumentCommand.
        /// </summary>
        private void OnDocumentsDetailItemViewItemClicked(object sender, int e)
        {
            var document = _renewal?.Documents[e];
            if (document != null)
            {
                ViewModel.ViewDocumentCommand.Execute(document.FileUrl);
            }
        }

        /// <summary>
        /// Nothing is bound here; the rows keep the values written once in LoadData.
        /// </summary>
        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Looks up the view once and caches it. The backing field is named
        /// _policyCompanyNumberDetailItemView, with the words in a different order from the
        /// property name.
        /// </summary>
        protected DetailItemView CompanyPolicyNumberDetailItemView
            => _policyCompanyNumberDetailItemView ?? (_policyCompanyNumberDetailItemView = FindViewById<DetailItemView>(Resource.Id.policy_number_detail));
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

        /// <summary>
        /// The delete button is looked up and cached in the same way as the rows.
        /// </summary>
        protected AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.remove_button));

        private DetailItemView _policyCompanyNumberDetailItemView;
        private DetailItemView _premiumDetailItemView;
        private DetailItemView _premiumTypeDetailItemView;
        private DetailItemView _insurerDetailItemView;
        private DetailItemView _productTypeDetailItemView;
        private DetailItemView _productNameDetailItemView;
        private DetailItemView _effectiveDateDetailItemView;
        private DetailItemView _documentsDetailItemView;
        private DetailItemView _paymentTermDetailItemView;
        private AppCompatButton _removeButton;
    }
}
