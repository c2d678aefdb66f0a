/*
 * Sub-tab page listing a renewal's benefits and its sum-assured amounts. Section titles are set
 * when the view is created, and the data is written only when OnLoadData is called; OnVisible does
 * nothing. Subviews are found on first access and cached.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Benefit;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class RenewalBenefitsFragment : BaseFragment, ISubTabPage
    {
        /// <summary>
        /// Set only by the constructor. OnLoadData dereferences it, so it must be non-null.
        /// </summary>
        private Renewal _renewal;
        private BenefitCollectionSectionView _benefitsSectionView;
        private SectionView _sumAssuredSectionView;
        private SumAssuredAmountCollectionView _sumAssuredCollectionView;

        protected override int LayoutResource => Resource.Layout.view_renewal_benefits;

        public RenewalBenefitsFragment(Renewal renewal)
        {
            _renewal = renewal;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Not collapsible, so the benefit list can't be hidden by the user.
            BenefitsSectionView.Collapsible = false;
            BenefitsSectionView.Title = AppResources.Benefits;
            SumAssuredSectionView.Title = AppResources.SumAssured;
        }

        public void OnVisible()
        {

        }

        /// <summary>
        /// Needs the view already created, since the lazy lookups below resolve against it.
        /// </summary>
        public void OnLoadData()
        {
            // Assigns the renewal's collections as they are; rendering, including empty ones, is
            // left to these views.
            BenefitsSectionView.Benefits = _renewal.Benefits;
            SumAssuredCollectionView.Data = _renewal.SumAssureds;
        }

        protected BenefitCollectionSectionView BenefitsSectionView
        { 
            get => _benefitsSectionView ?? (_benefitsSectionView = FindViewById<BenefitCollectionSectionView>(Resource.Id.view_renewal_benefits));
        }

        protected SectionView SumAssuredSectionView
        {
            get => _sumAssuredSectionView ?? (_sumAssuredSectionView = FindViewById<SectionView>(Resource.Id.view_sum_assured));
        }

        protected SumAssuredAmountCollectionView SumAssuredCollectionView
        {
            // Cached after the first lookup, like the two properties above.
            get => _sumAssuredCollectionView ?? (_sumAssuredCollectionView = FindViewById<SumAssuredAmountCollectionView>(Resource.Id.view_sum_assured_collection));
        }
    }
}
