/*
 * Sets up the Android side of screen navigation. Setup takes the shared navigator and requires it
 * to be the concrete Navigator class, then makes one Configure call per ScreenKey, pairing that
 * key with the screen class to use for it. Setup is the only place in this class where keys meet
 * types, so a ScreenKey with no call here gets no screen type from this class. Decorate makes no
 * change to the screen it receives.
 */
namespace Zalvenia.ElreRio.Droid
{
    using Dorveza.Core.Interfaces.Views;
    using Dorveza.Droid.Views.Navigator;
    using Dorveza.Droid.Views.Screens;
    using Zalvenia.ElreRio.Core;
    using Zalvenia.ElreRio.Droid.Screens;
    using System;

    /// <summary>
    /// Implements the INavigationConfig contract, so code holding only the interface can call Setup
    /// and Decorate without knowing this Android class. The class has no fields, so every call
    /// works only on its arguments.
    /// </summary>
    public class NavigationConfig : INavigationConfig
    {
        /// <summary>
        /// Precondition: nav must be an instance of Navigator or a subclass, because Configure is
        /// reached only through that concrete type and not through INavigator. The calls run in the
        /// order written, and no ScreenKey appears twice. Four screen types are shared by two keys
        /// each, as noted at those lines.
        /// </summary>
        public void Setup(INavigator nav)
        {
            // The as cast gives null instead of throwing when nav is some other INavigator, and
            // also when nav itself is null, so both cases reach the same check below with the same
            // message.
            var navi = nav as Navigator;
            if (navi == null)
            {
                // Throws the base Exception type, so a caller cannot catch this failure by a
                // narrower type. No Configure call has run yet, so none of the pairs below has
                // been passed on.
                throw new Exception("Dev >>> Navigator must be inherited from Navigator class");
            }

            // setup
            navi.Configure(ScreenKey.Dummy, typeof(DummyFragment));
            // Every call below follows one pattern: a ScreenKey member, then a System.Type from
            // typeof. A misspelt class name therefore fails at compile time, not when that screen
            // is requested. Key and type names do not always match, as with Main and
            // MainTabFragment here or ElreRio and MyInsurancesFragment below.
            navi.Configure(ScreenKey.Main, typeof(MainTabFragment));
            navi.Configure(ScreenKey.SignIn, typeof(SignInFragment));
            navi.Configure(ScreenKey.SignInSingPass, typeof(SignInSingPassFragment));
            navi.Configure(ScreenKey.SignUp, typeof(SignUpFragment));
            navi.Configure(ScreenKey.Account, typeof(AccountFragment));                                               
            navi.Configure(ScreenKey.ElreRio, typeof(MyInsurancesFragment));                                             
            navi.Configure(ScreenKey.AgentPolicies, typeof(AgentPolicyFragment));                                                                                                                                                                                                   
            navi.Configure(ScreenKey.AgentQuotes, typeof(AgentQuoteFragment));                                                                                                                                                                                                  
            navi.Configure(ScreenKey.AgentProfileForm, typeof(AgentProfileFormFragment));                                                                                                                                                                                                  

            navi.Configure(ScreenKey.ProductCategories, typeof(ProductCategoriesFragment));

            navi.Configure(ScreenKey.AgentQuoteDetail, typeof(QuoteInfoFragment));
            navi.Configure(ScreenKey.AgentPolicyDetail, typeof(PolicyInfoFragment));
            navi.Configure(ScreenKey.AgentClaimDetails, typeof(ClaimInfoFragment));
            navi.Configure(ScreenKey.AgentRenewalDetails, typeof(RenewalInfoFragment));

            navi.Configure(ScreenKey.AgentList, typeof(AgentListFragment));
            navi.Configure(ScreenKey.MyPolicies, typeof(MyPoliciesFragment));
            navi.Configure(ScreenKey.MyRenewals, typeof(MyRenewalsFragment));
            navi.Configure(ScreenKey.SumAssured, typeof(SumAssuredFragment));
            navi.Configure(ScreenKey.MyClaims, typeof(MyClaimsFragment));
            navi.Configure(ScreenKey.EditClaim, typeof(ClaimEditFragment));
            navi.Configure(ScreenKey.MyProfile, typeof(ProfileFragment));
            navi.Configure(ScreenKey.PolicyList, typeof(PolicyListFragment));
            navi.Configure(ScreenKey.CreateClaim, typeof(ClaimCreateFragment));
            navi.Configure(ScreenKey.AddAgent, typeof(AddAgentFragment));
            navi.Configure(ScreenKey.ReferAgent, typeof(ReferAgentFragment));
            navi.Configure(ScreenKey.Chatting, typeof(AgentChatFragment));
            navi.Configure(ScreenKey.QuoteRequestCreate, typeof(QuoteRequestCreateFragment));
            navi.Configure(ScreenKey.QuoteRequestEdit, typeof(QuoteRequestEditFragment));
            navi.Configure(ScreenKey.QuoteRequestList, typeof(QuoteRequestListFragment));
            navi.Configure(ScreenKey.TermConditions, typeof(TermConditionFragment));
            navi.Configure(ScreenKey.MyDashboard, typeof(MyDashboardFragment));
            navi.Configure(ScreenKey.NewsPromotionDetails, typeof(NewsDetailsFragment));
            // More points at MoreFragmentV2. The V2 suffix also appears on the targets of
            // MembershipCard, IBuy, KYCMyFinancials, MyCPF and PartnerInfo, so changes to those
            // screens belong in the V2 classes named here.
            navi.Configure(ScreenKey.More, typeof(MoreFragmentV2));
            navi.Configure(ScreenKey.QAVehicleEdit, typeof(VehicleDetailsEditFragment));
            navi.Configure(ScreenKey.QAVehicleAdd, typeof(VehicleDetailsCreateFragment));
            navi.Configure(ScreenKey.QAPropertyAdd, typeof(PropertyDetailsCreateFragment));
            navi.Configure(ScreenKey.QADependantAdd, typeof(DependantDetailsCreateFragment));
            navi.Configure(ScreenKey.QADependantEdit, typeof(DependantDetailsEditFragment));
            navi.Configure(ScreenKey.QAPropertyEdit, typeof(PropertyDetailsEditFragment));
            navi.Configure(ScreenKey.Settings, typeof(SettingsFragment));
            navi.Configure(ScreenKey.Home, typeof(HomeFragment));
            navi.Configure(ScreenKey.ForgotPassword, typeof(ForgotPasswordFragment));
            navi.Configure(ScreenKey.QAProfileDetail, typeof(ProfileDetailsFragment));
            navi.Configure(ScreenKey.ProfileVehicle, typeof(ProfileVehicleFragment));
            navi.Configure(ScreenKey.ProfileProperty, typeof(ProfilePropertyFragment));
            navi.Configure(ScreenKey.ProfileDependants, typeof(ProfileDependantsFragment));
            navi.Configure(ScreenKey.AccompanimentTab, typeof(AccompanimentDetailsFragment));
            navi.Configure(ScreenKey.MembershipCard, typeof(MembershipCardFragmentV2));
            // ProfileEdit and QAProfileEdit both resolve to ProfileEditFragment, so a change to
            // that class shows up under both keys.
            navi.Configure(ScreenKey.ProfileEdit, typeof(ProfileEditFragment));
            navi.Configure(ScreenKey.QAProfileEdit, typeof(ProfileEditFragment));
            navi.Configure(ScreenKey.MyServices, typeof(MyServicesV2Fragment));
            navi.Configure(ScreenKey.ServiceDetailsForm, typeof(ServiceInfoFragment));
            navi.Configure(ScreenKey.MyDocumentList, typeof(MyDocumentFragment));
            navi.Configure(ScreenKey.MyDocumentCreate, typeof(MyDocumentDetailsCreateFragment));
            navi.Configure(ScreenKey.MyDocumentEdit, typeof(MyDocumentDetailsEditFragment));
            navi.Configure(ScreenKey.AgentDetails, typeof(AgentDetailsFragment));
            navi.Configure(ScreenKey.GuideLine, typeof(GuideLineFragment));
            navi.Configure(ScreenKey.URLList, typeof(URLListFragment));
            navi.Configure(ScreenKey.FirstInstruction, typeof(FirstInstructionFragment));
            navi.Configure(ScreenKey.LoginInstruction, typeof(LoginInstructionFragment));
            navi.Configure(ScreenKey.GeneralGuideLine, typeof(GeneralGuideFragment));
            navi.Configure(ScreenKey.PostCardDetails, typeof(PostcardDetailsFragment));
            navi.Configure(ScreenKey.QuoteRequestGuideline, typeof(QuoteRequestGuidelineFragment));
            navi.Configure(ScreenKey.PolicyEdit, typeof(PolicyEditFragment));
            navi.Configure(ScreenKey.MyBenefits, typeof(MyBenefitsFragment));
            navi.Configure(ScreenKey.PhoneNumberConfirmation, typeof(PhoneNumberConfirmationFragment));
            navi.Configure(ScreenKey.PhoneNumberConfirmationContainer, typeof(PhoneNumberConfirmationContainerFragment));
            navi.Configure(ScreenKey.MyDocumentView, typeof(MyDocumentDetailsViewFragment));
            navi.Configure(ScreenKey.BuyPolicy, typeof(BuyPolicyFragment));

            navi.Configure(ScreenKey.IQuote, typeof(IQuoteProductCategoriesFragment));
            navi.Configure(ScreenKey.MyQuotes, typeof(MyQuotesFragment));

            navi.Configure(ScreenKey.ProductCategoryStatistic, typeof(ProductCategoryStatisticFragment));
            navi.Configure(ScreenKey.IBuy, typeof(IBuyProductCategoriesFragmentV2));
            navi.Configure(ScreenKey.ClaimDetails, typeof(ClaimDetailsFragment));
            navi.Configure(ScreenKey.ClaimComments, typeof(ClaimCommentsFragment));
            navi.Configure(ScreenKey.IMAgentSelection, typeof(IMAgentSelectionFragment));
            navi.Configure(ScreenKey.InsuranceMarket, typeof(InsuranceMarketFragment));
            navi.Configure(ScreenKey.NotificationDetails, typeof(NotificationDetailsFragment));

            navi.Configure(ScreenKey.KYCMyFinancials, typeof(KYCMyFinancialsFragmentV2));
            navi.Configure(ScreenKey.KYCMySavings, typeof(KYCMySavingsFragment));
            navi.Configure(ScreenKey.KYCMyRetirement, typeof(KYCMyRetirementFragment));
            navi.Configure(ScreenKey.KYCMyIncomeProtection, typeof(KYCMyIncomeProtectionFragment));
            navi.Configure(ScreenKey.KYCMyBigInvestment, typeof(KYCMyBigInvestmentPlanFragment));
            navi.Configure(ScreenKey.KYCMyHealth, typeof(KYCMyHealthFragment));
            navi.Configure(ScreenKey.MyCPF, typeof(MyCPFFragmentV2));
            
            // Container keys are separate from their content keys. For example,
            // MyPoliciesContainer maps to PoliciesContainerFragment while MyPolicies maps to
            // MyPoliciesFragment, so asking for one key never yields the other's type.
            navi.Configure(ScreenKey.InsuranceContainer, typeof(MyInsuranceContainerFragment));
            navi.Configure(ScreenKey.MyQuotesContainer, typeof(MyQuotesContainerFragment));
            navi.Configure(ScreenKey.IBuyContainer, typeof(IBuyContainerFragment));
            navi.Configure(ScreenKey.IQuoteContainer, typeof(IQuoteContainerFragment));
            navi.Configure(ScreenKey.DashboardContainer, typeof(DashboardContainerFragment));
            navi.Configure(ScreenKey.MyPoliciesContainer, typeof(PoliciesContainerFragment));
            navi.Configure(ScreenKey.MyRenewalsContainer, typeof(RenewalsContainerFragment));
            navi.Configure(ScreenKey.MyClaimsContainer, typeof(ClaimsContainerFragment));

            navi.Configure(ScreenKey.NewsList, typeof(NewsListByTypeAndCategoryFragment));
            navi.Configure(ScreenKey.NewsFavourites, typeof(NewsFavouritesFragment));
            navi.Configure(ScreenKey.NewsMyPosts, typeof(NewsMyPostsFragment));
            navi.Configure(ScreenKey.NewsAddPost, typeof(NewsMyPostAddFragment));
            navi.Configure(ScreenKey.NewsEditPost, typeof(NewsMyPostEditFragment));
            // The Partners, Toolbox, AddPolicy and MyPlanner types need a partial namespace
            // prefix. The using for Zalvenia.ElreRio.Droid.Screens imports only that namespace's
            // own types, not its nested namespaces. Inside Zalvenia.ElreRio.Droid, the prefix
            // Screens resolves to Zalvenia.ElreRio.Droid.Screens.
            navi.Configure(ScreenKey.Partners, typeof(Screens.Partners.MembersTabFragment));
            navi.Configure(ScreenKey.ProfileContainer, typeof(ProfileContainerFragment));
            navi.Configure(ScreenKey.RiskProfile, typeof(NeedRiskProfileFragment));
            navi.Configure(ScreenKey.NeedAssessment, typeof(NeedAssessmentFragment));
            navi.Configure(ScreenKey.QuickAccess, typeof(QuickAccessFragment));
            navi.Configure(ScreenKey.Offers, typeof(OffersFragment));
            navi.Configure(ScreenKey.NotificationList, typeof(NotificationListFragment));
            navi.Configure(ScreenKey.PartnerInfo, typeof(Screens.Partners.PartnersFragmentV2));
            navi.Configure(ScreenKey.PayWithGrab, typeof(PayWithGrabFragment));
            navi.Configure(ScreenKey.PayNow, typeof(PayNowFragment));
            navi.Configure(ScreenKey.PolicyDetails, typeof(PolicyDetailsFragment));
            navi.Configure(ScreenKey.PolicyBenefits, typeof(PolicyBenefitsFragment));
            navi.Configure(ScreenKey.PolicyComments, typeof(PolicyCommentsFragment));
            navi.Configure(ScreenKey.RenewalDetails, typeof(RenewalDetailsFragment));
            navi.Configure(ScreenKey.RenewalBenefits, typeof(RenewalBenefitsFragment));
            navi.Configure(ScreenKey.RenewalComments, typeof(RenewalCommentsFragment));
            navi.Configure(ScreenKey.ServiceDetails, typeof(ServiceDetailsFragment));
            navi.Configure(ScreenKey.MyServicesComment, typeof(MyServicesCommentFragment));
            navi.Configure(ScreenKey.Toolbox, typeof(Screens.Toolbox.ToolboxFragment));

            navi.Configure(ScreenKey.PayLater, typeof(PayLaterFragment));
            // BNPL maps to PayLaterConfirmFragment, while PayLater keeps PayLaterFragment, so
            // trace these screens by the type named here, not by the key name.
            navi.Configure(ScreenKey.BNPL, typeof(PayLaterConfirmFragment));
            navi.Configure(ScreenKey.BNPLWeb, typeof(BNPLWebFragment));
            navi.Configure(ScreenKey.BindingResult, typeof(BindingResultFragment));
            
            navi.Configure(ScreenKey.ExternalPage, typeof(ExternalPageFragment));
            navi.Configure(ScreenKey.Concierge, typeof(ConciergeAssistanceFragment));

            navi.Configure(ScreenKey.ExternalHeaderPage, typeof(ExternalHeaderPageFragment));
            navi.Configure(ScreenKey.Wallet, typeof(WalletFragment));
            navi.Configure(ScreenKey.GrabBinding, typeof(BindingGrabPayFragment));
            navi.Configure(ScreenKey.PaymentResult, typeof(PaymentResultFragment));
            navi.Configure(ScreenKey.PayAgentResult, typeof(PaymentAgentResultFragment));
            navi.Configure(ScreenKey.LocateClinics, typeof(LocateClinicsFragment));
            navi.Configure(ScreenKey.CheckInClinics, typeof(CheckInFragment));
            navi.Configure(ScreenKey.FFFReport, typeof(FFFReportFragment));
            navi.Configure(ScreenKey.AccompanimentDetailsAdd, typeof(AccompanimentDetailsAddFragment));
            navi.Configure(ScreenKey.AccompanimentDetailsEdit, typeof(AccompanimentDetailsEditFragment));

            navi.Configure(ScreenKey.AddPolicyContainer, typeof(Screens.AddPolicy.AddPolicyContainerFragment));
            navi.Configure(ScreenKey.AddPolicy, typeof(Screens.AddPolicy.AddPolicyFragment));
            navi.Configure(ScreenKey.MyNewspaper, typeof(MyNewspaperFragment));
            navi.Configure(ScreenKey.InsuranceMenu, typeof(InsuranceMenuFragment));
            // The three Widget keys reuse screen types already paired above. WidgetNearbyClinics
            // shares MembershipCardFragmentV2 with MembershipCard, WidgetKYCPanel shares
            // ProfileContainerFragment with ProfileContainer, and WidgetTandingFeeds shares
            // InsuranceMenuFragment with InsuranceMenu. Editing any of those classes changes what
            // both of its keys show.
            navi.Configure(ScreenKey.WidgetNearbyClinics, typeof(MembershipCardFragmentV2));
            navi.Configure(ScreenKey.WidgetKYCPanel, typeof(ProfileContainerFragment));
            navi.Configure(ScreenKey.WidgetTandingFeeds, typeof(InsuranceMenuFragment));
            navi.Configure(ScreenKey.QuoteDetails, typeof(QuoteDetailsFragment));
            navi.Configure(ScreenKey.QuoteComments, typeof(QuoteCommentsFragment));
            // Home and HomeV2 are separate keys with separate types, HomeFragment and
            // HomeFragmentV2, so both stay reachable. The same holds for Toolbox and ToolboxF,
            // where ToolboxF targets ToolboxWrapper rather than ToolboxFragment.
            navi.Configure(ScreenKey.HomeV2, typeof(HomeFragmentV2));
            navi.Configure(ScreenKey.ToolboxF, typeof(ToolboxWrapper));
            navi.Configure(ScreenKey.SingPassPage, typeof(SingPassPageFragment));
            navi.Configure(ScreenKey.MyPlanner, typeof(Screens.MyPlanner.MyPlannerFragment));
            navi.Configure(ScreenKey.Publications, typeof(PublicationsFragment));
            navi.Configure(ScreenKey.MyBookings, typeof(MyBookingsFragment));
            navi.Configure(ScreenKey.MyBookingDetails, typeof(MyBookingDetailsFragment));
        }


        /// <summary>
        /// Returns at once for a null screen. For a non-null screen the body has no further
        /// statements, so the screen comes back unchanged and nothing is thrown in either case.
        /// </summary>
        public void Decorate(IScreen screen)
        {
            if (screen == null)
            {
                return;
            }
        }

    }
}
