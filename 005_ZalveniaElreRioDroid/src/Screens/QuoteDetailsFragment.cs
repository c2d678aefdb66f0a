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
using Zalvenia.ElreRio.Droid.Views.DynamicItemsView;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Shows one quote's fields, documents and question answers read-only, with a button that
    /// deletes the quote through the view model.
    /// </summary>
    public class QuoteDetailsFragment : BaseFragment<QuoteDetailsViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.fragment_quote_details; } }

        private Quote _quote;

        /// <summary>
        /// With this constructor _quote stays null, so LoadData fills no fields and the remove
        /// button passes null to DeleteQuote.
        /// </summary>
        public QuoteDetailsFragment()
        {
        }

        public QuoteDetailsFragment(Quote quote)
        {
            _quote = quote;
        }

        /// <summary>
        /// Titles are set once when the view is created; values are filled later in LoadData.
        /// </summary>
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            Initialize();
        }

        private void Initialize()
        {
            RemoveButton.Text = AppResources.DeleteQuote;
            RemoveButton.WithDeleteStyle();
            RequestIdDetailItemView.Title = AppResources.RequestId;
            PremiumToPayDetailItemView.Title = AppResources.PremiumToPay;
            PremiumTypeDetailItemView.Title = AppResources.PremiumType;
            InsurerDetailItemView.Title = AppResources.Insurer;
            ProductNameDetailItemView.Title = AppResources.ProductName;
            EffectiveDateDetailItemView.Title = AppResources.EffectiveDate;
            DescriptionDetailItemView.Title = AppResources.Description;
            DocumentsDetailItemView.Title = AppResources.Documents;
            ProductTypeDetailItemView.Title = AppResources.ProductType;
            PaymentTermDetailItemView.Title = AppResources.PaymentTerm;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Without a quote every detail row keeps its title and shows no value.
            if (_quote != null)
            {
                // An empty request code shows the localized "no request before" text instead of a
                // blank row.
                if(string.IsNullOrEmpty(_quote.QuoteRequestCode))
                {
                    RequestIdDetailItemView.SetItem(AppResources.NoRequestBefore);
                }
                else
                {
                    RequestIdDetailItemView.SetItem(_quote.QuoteRequestCode);
                }

                PremiumToPayDetailItemView.SetItem(string.Format(AppResources.PremiumFormat, _quote.Premium));
                InsurerDetailItemView.SetItem(_quote.InsurerName);
                ProductNameDetailItemView.SetItem(_quote.ProductName);
                ProductTypeDetailItemView.SetItem(_quote.ProductType);
                DescriptionDetailItemView.SetItem(_quote.Description);
                // The raw premium type is mapped to localized display text by the view model.
                PremiumTypeDetailItemView.SetItem(ViewModel.GetLocalizedPremiumTypeValue(_quote.PremiumType));
                PaymentTermDetailItemView.SetItem(_quote.PaymentTerm.ToString());
                // Both dates use the view model's DateFormat and are joined with " - ", so a start
                // of 1 Jan and an expiry of 31 Dec read as one range in a single row.
                string effectivedate = _quote.StartDate.ToString(ViewModel.DateFormat) + " - " + _quote.ExpiryDate.ToString(ViewModel.DateFormat);
                EffectiveDateDetailItemView.SetItem(effectivedate);
                // Document names are listed in the same order as _quote.Documents, because a click
                // is mapped back to a document by its position.
                var documents = _quote.Documents.Select(doc => doc.FileName);
                DocumentsDetailItemView.SetItems(documents);
                // Question answers come from the quote's Content and are drawn by
                // QuoteDynamicItemFactory, which gives beneficiary questions their own section.
                var questions = ViewModel.GenerateQuestions(_quote.Content);
                var factory = new QuoteDynamicItemFactory();
                var adapter = new InsuranceItemAdapter
                {
                    ItemViewFactory = factory,
                    Items = questions
                };
                DynamicDetailItemView.SetAdapter(adapter);
            }
        }

        /// <summary>
        /// Handlers added here must be removed in UnregisterEvents, or repeated registration would
        /// fire them more than once.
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

        private void OnRemoveButtonClick(object sender, System.EventArgs e)
        {
            ViewModel.DeleteQuote(_quote);
        }

        /// <summary>
        /// The index e is the row position in the documents list and indexes _quote.Documents
        /// directly; an index outside the list throws.
        /// </summary>
        private void OnDocumentsDetailItemViewItemClicked(object sender, int e)
        {
            var document = _quote?.Documents[e];
            if(document != null)
            {
                ViewModel.ViewDocumentCommand.Execute(document.FileUrl);
            }
        }

        /// <summary>
        /// This screen fills its views in LoadData and has no live bindings.
        /// </summary>
        protected override void SetBindings()
        {
        }

        /// <summary>
        /// Each view is looked up once on first access and then cached in its backing field.
        /// </summary>
        protected DetailItemView RequestIdDetailItemView 
            => _requestIdDetailItemView ?? (_requestIdDetailItemView = FindViewById<DetailItemView>(Resource.Id.request_id_detail));
        protected DetailItemView PremiumToPayDetailItemView
            => _premiumToPayDetailItemView ?? (_premiumToPayDetailItemView = FindViewById<DetailItemView>(Resource.Id.premium_to_pay_container));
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
        protected DetailItemView DescriptionDetailItemView 
            => _descriptionDetailItemView ?? (_descriptionDetailItemView = FindViewById<DetailItemView>(Resource.Id.description_container));
        protected DetailItemView DocumentsDetailItemView 
            => _documentsDetailItemView ?? (_documentsDetailItemView = FindViewById<DetailItemView>(Resource.Id.documents_container));
        protected DynamicItemsView DynamicDetailItemView 
            => _dynamicDetailItemView ?? (_dynamicDetailItemView = FindViewById<DynamicItemsView>(Resource.Id.quote_questions_container));
        protected DetailItemView PaymentTermDetailItemView
            => _paymentTermDetailItemView ?? (_paymentTermDetailItemView = FindViewById<DetailItemView>(Resource.Id.payment_term_container));

        protected AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.remove_button));

        private DetailItemView _requestIdDetailItemView;
        private DetailItemView _premiumToPayDetailItemView;
        private DetailItemView _premiumTypeDetailItemView;
        private DetailItemView _insurerDetailItemView;
        private DetailItemView _productTypeDetailItemView;
        private DetailItemView _productNameDetailItemView;
        private DetailItemView _effectiveDateDetailItemView;
        private DetailItemView _descriptionDetailItemView;
        private DetailItemView _documentsDetailItemView;
        private DynamicItemsView _dynamicDetailItemView;
        private DetailItemView _paymentTermDetailItemView;
        private AppCompatButton _removeButton;
    }


    /// <summary>
    /// Gives beneficiary questions a custom list view and leaves every other question type to the
    /// base factory.
    /// </summary>
    public class QuoteDynamicItemFactory : InsuranceItemFactory
    {
        public override View GetDetailsView(QA question)
        {
            switch (question.Type)
            {
                case Core.Definition.Enums.QAType.Beneficiaries:
                    return CreateBeneficiariesSection(question);
            }
            return base.GetDetailsView(question);
        }

        private View CreateBeneficiariesSection(QA question)
        {
            // AnswerJson is expected to hold a JSON array of beneficiary answers; only those
            // marked IsChosen are listed, shown by their detail title.
            var answerJson = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<BeneficiaryAnswerJson>>(question.AnswerJson);
            var beneficiaries = answerJson.Where(arg => arg.IsChosen).Select(arg => arg.Detail.Title);
            var container = new DetailItemView(BaseActivity.Instance);
            // The title string "Beneficiary" picks the plain beneficiaries heading; any other
            // title gets the heading for beneficiaries who travel.
            if(question.Title == "Beneficiary")
            {
                container.Title = AppResources.Beneficiaries;
            }
            else
            {
                container.Title = AppResources.BeneficiariesWhoTravelling;
            }
            container.SetItems(beneficiaries);
            return container;
        }
    }
}
