/*
 * Shows one concierge-and-assistance entry. Its phone number and description rows are titled when
 * the view is created and filled, when data loads, from the model passed to the constructor.
 */
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ServiceDetailsFragment : BaseFragment
    {
		/// <summary>
		/// This fragment extends the non-generic BaseFragment, so the entry it shows is kept in
		/// this field instead of a view model.
		/// </summary>
		private ConciergeAndAssistance _model;

		protected DetailItemView PhoneNumberDetailItemView => _phoneNumberDetailItemView ?? (_phoneNumberDetailItemView = FindViewById<DetailItemView>(Resource.Id.detailItemViewPhoneNumber));
		private DetailItemView _phoneNumberDetailItemView;

		protected DetailItemView DescriptionDetailItemView => _descriptionDetailItemView ?? (_descriptionDetailItemView = FindViewById<DetailItemView>(Resource.Id.detailItemViewDescription));
		private DetailItemView _descriptionDetailItemView;

        protected override int LayoutResource => Resource.Layout.fragment_service_detail;

        /// <summary>
        /// This is the only constructor, so every instance gets a model; a null one leaves both
        /// rows showing just their titles.
        /// </summary>
        public ServiceDetailsFragment(ConciergeAndAssistance model)
        {
            _model = model;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitViews();
        }

        void InitViews()
        {
            PhoneNumberDetailItemView.Title = AppResources.PhoneNumber;
            DescriptionDetailItemView.Title = AppResources.Description;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Guards the null case; LoadData still calls the base first.
            if (_model != null)
            {
                PhoneNumberDetailItemView.SetItem(_model.PhoneNumber);
                DescriptionDetailItemView.SetItem(_model.Description);
            }
        }
    }
}
