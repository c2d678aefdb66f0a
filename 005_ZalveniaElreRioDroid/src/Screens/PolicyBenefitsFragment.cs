/*
 * A sub tab page that shows a policy's benefits and sum assured amounts. The policy comes in
 * through the constructor. OnCreatedView sets the section titles and makes the benefits section
 * non-collapsible. OnLoadData, called through ISubTabPage, pushes the policy's Benefits and
 * SumAssureds into their views.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Benefit;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PolicyBenefitsFragment : BaseFragment, ISubTabPage
    {
        private Policy _policy;
        private BenefitCollectionSectionView _benefitsSectionView;
        private SectionView _sumAssuredSectionView;
        private SumAssuredAmountCollectionView _sumAssuredCollectionView;

        protected override int LayoutResource => Resource.Layout.fragment_policy_benefits;

        public PolicyBenefitsFragment(Policy policy)
        {
            _policy = policy;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Turned off so the benefits list cannot be collapsed.
            BenefitsSectionView.Collapsible = false;
            BenefitsSectionView.Title = AppResources.Benefits;
            SumAssuredSectionView.Title = AppResources.SumAssured;
        }

        /// <summary>
        /// Does nothing when the page becomes visible; data is filled only in OnLoadData.
        /// </summary>
        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // Reads the policy given at construction on every call, so repeated calls rebind the
            // same data.
            BenefitsSectionView.Benefits = _policy.Benefits;
            SumAssuredCollectionView.Data = _policy.SumAssureds;
        }

        #region Properties

        /// <summary>
        /// Each view is found on first read and cached in its field.
        /// </summary>
        protected BenefitCollectionSectionView BenefitsSectionView
        {
            get { return _benefitsSectionView ?? (_benefitsSectionView = FindViewById<BenefitCollectionSectionView>(Resource.Id.b_s_v)); }
        }

        protected SectionView SumAssuredSectionView
        {
            get { return _sumAssuredSectionView ?? (_sumAssuredSectionView = FindViewById<SectionView>(Resource.Id.s_a_s_v)); }
        }

        protected SumAssuredAmountCollectionView SumAssuredCollectionView
        {
            get { return _sumAssuredCollectionView ?? (_sumAssuredCollectionView = FindViewById<SumAssuredAmountCollectionView>(Resource.Id.s_a_v)); }
        }

        #endregion
    }
}
