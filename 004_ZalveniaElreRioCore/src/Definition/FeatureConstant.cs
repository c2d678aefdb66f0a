/*
 * Maps app feature names to string codes grouped by hundreds: 1xx home, 2xx lifestyle, 3xx
 * service, 4xx health, 5xx notification, 6xx profile, 7xx more and 8xx explore. Codes are strings,
 * so callers compare text, and a value with a trailing underscore is a different code from its
 * digits alone. Being const, the values are copied into each calling assembly when it compiles, so
 * a changed code needs those assemblies rebuilt.
 */
namespace Zalvenia.ElreRio.Core.Definition
{
    #region FeatureConstants
    public static class FeatureConstant
    {
        /// <summary>
        /// Each group opens with its section code ending in 00 where one exists.
        /// </summary>
        public const string Home = "100";
        public const string NewsAndOffers = "101";
        public const string FavoriteNews = "102";
        public const string MyPosts = "103";

        public const string LifeStyle = "200";
        public const string PartnersAndBenefits = "201";
        public const string Community = "202";

        public const string Service = "300";
        public const string ConciergeServices = "301";
        /// <summary>
        /// Access uses 302_ while FreeConcierge holds 302, so the two compare unequal.
        /// </summary>
        public const string Access = "302_";
        public const string FreeConcierge = "302";
        public const string RoadsideAssistance = "303";
        public const string RainTracker = "304";
        public const string DocumentDepository = "305";
        public const string InsuranceWallet = "306";
        public const string NewsTracker = "307";
        public const string HazeTracker = "308";
        /// <summary>
        /// Three generic service slots follow, 309 to 311.
        /// </summary>
        public const string AccessFunction1 = "309";
        public const string AccessFunction2 = "310";
        public const string AccessFunction3 = "311";
        public const string ServiceMyPartnerContacts = "312";
        public const string ServiceMyPartnerContactsCommunity = "313";
        /// <summary>
        /// AgentListDisplayBookingButton and MyBookings share code 314; a check for either one also
        /// matches the other.
        /// </summary>
        public const string AgentListDisplayBookingButton = "314";
        public const string MyBookings = "314";

        public const string Health = "400";
        /// <summary>
        /// Consultation is 400_, kept distinct from Health at 400 by the trailing underscore.
        /// </summary>
        public const string Consultation = "400_";
        public const string MedicalBenefits = "401";
        public const string FindAClinic = "402";
        public const string MedicalCard = "403";
        public const string ConsultationBooking = "404";
        public const string CheckSymptoms = "405";
        public const string VaccinationHealthCert = "406";
        public const string TeleConsultation = "407";
        /// <summary>
        /// Generic health slots, 408 to 410.
        /// </summary>
        public const string HealthFunction1 = "408";
        public const string HealthFunction2 = "409";
        public const string HealthFunction3 = "410";

        /// <summary>
        /// Notification starts at 501; no constant here holds 500.
        /// </summary>
        public const string Notification = "501";

        public const string Profile = "600";
        public const string MembershipCard = "601";
        public const string MyDetails = "602";
        public const string MyLifestyle = "603";
        public const string MyProperty = "604";
        public const string MyDependents = "605";
        public const string MyVehicle = "606";
        public const string MyDocuments = "607";
        public const string MyPolicies = "608";
        public const string AddPolicy = "609";
        public const string InsurerPortals = "610";
        public const string FastPlanner = "611";
        public const string MyReports = "612";
        /// <summary>
        /// Quotation is 613_ and IQuote is 613, so they compare unequal.
        /// </summary>
        public const string Quotation = "613_";
        public const string IQuote = "613";
        public const string MyQuote = "614";
        public const string IRenew = "615";
        public const string IBuy = "616";
        public const string MyClaims = "617";
        public const string QuotationRenewClaims = "618";
        public const string MyInsurance = "619";
        public const string MyProfile = "620";
        /// <summary>
        /// Generic insurance slots, 621 to 623.
        /// </summary>
        public const string MyInsuranceFunction1 = "621";
        public const string MyInsuranceFunction2 = "622";
        public const string MyInsuranceFunction3 = "623";

        public const string More = "700";
        public const string TermsAndConditions = "701";
        public const string ChangePassword = "702";
        public const string LogOut = "703";
        public const string BNPL = "704";
        public const string FAQ = "705";
        public const string EditMyProfile = "706";
        public const string MorePartnerMyContacts = "707";
        public const string MorePartnerMyContactsCommunity = "708";
        public const string EditKeyProfile = "709";
        public const string MyProfileDisplayTopButtons = "710";
        public const string MyProfileDependant = "711";
        /// <summary>
        /// Explore is the only 8xx code, 801.
        /// </summary>
        public const string Explore = "801";
    }
    #endregion
}
