using System.Collections.Generic;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// The one table of the backend's addresses: method and path (under IServiceConfig.ServiceUrl)
    /// of each ServiceFunction, with what the call sends and what the reply body holds. The
    /// server stand-in serves these same paths.
    /// Sending: "q" query string, "form" url-encoded body, "json" JSON body, "multipart" form with
    /// file parts; every call but sign-in carries "Authorization: Bearer token".
    /// Replies: the body is the JSON named after "=>" ([] a list, "-" no body); a failure is a
    /// status other than 2xx with {"ErrorCode": "...", "Message": "..."} (sign-in failures:
    /// {"error": "invalid_grant", "error_description": "..."}).
    /// Files are fetched from IServiceConfig.ServiceContentUrl + "/api/File/{id}".
    /// </summary>
    internal static class ServiceRoutes
    {
        private static readonly Dictionary<ServiceFunction, string> _routes = new Dictionary<ServiceFunction, string>
        {
            // Account
            [ServiceFunction.LoginEmail] = "POST token",                                        // form grant_type=password, username, password => User with AccessToken, TokenType, RefreshToken
            [ServiceFunction.RegisterEmail] = "POST api/Account/Register",                       // q Username, Email, Password, ConfirmPassword, RefNumber => -
            [ServiceFunction.RegisterPhoneNumber] = "POST api/Account/RegisterByPhone",           // q Username, PhoneNumber, Password, ConfirmPassword, RefNumber => PhoneNumberConfirmationInfo
            [ServiceFunction.ResendConfirmationCode] = "POST api/Account/ResendConfirmationCode", // q id => "code"
            [ServiceFunction.ConfirmUserRegistrationSuccess] = "POST api/Account/ConfirmRegistration", // q id => -
            [ServiceFunction.FacebookLogin] = "POST api/Account/FacebookLogin",                  // q facebookAccessToken => [FacebookLoginDTO {Data {AccessToken, TokenType}}]
            [ServiceFunction.SingPassLogIn] = "POST api/Account/SingPassLogin",                  // q Code, State, TenantId => User with tokens
            [ServiceFunction.SingPassLogInWithPassword] = "POST api/Account/SingPassLoginWithPassword", // q Username, Password, Code => User with tokens
            [ServiceFunction.ChangePassword] = "POST api/Account/ChangePassword",                // form OldPassword, NewPassword, ConfirmPassword => -
            [ServiceFunction.ForgotPassword] = "POST api/Account/ForgotPassword",                // q email => [CustomerItemDTO {RedirectLink}]
            [ServiceFunction.DeleteAccount] = "DELETE api/Account",                              // => -
            [ServiceFunction.NotificationToken] = "POST api/Account/NotificationToken",          // form OldToken, DeviceToken, DeviceType => bool
            [ServiceFunction.NotificationDeleteToken] = "POST api/Account/NotificationDeleteToken", // form DeviceToken => bool

            // Customer profile and belongings
            [ServiceFunction.GetMyProfile] = "GET api/Customer/Profile",                         // => [User]
            [ServiceFunction.UpdateProfile] = "POST api/Customer/Profile",                       // json UpdateProfileRequest fields => [CustomerItemDTO]
            [ServiceFunction.ChangeAvatar] = "POST api/Customer/Avatar",                         // multipart Avatar (image/png) => -
            [ServiceFunction.GetVehicleList] = "GET api/Customer/Vehicles",                      // => [Vehicle]
            [ServiceFunction.AddVehicle] = "POST api/Customer/Vehicles",                         // json UpdateVehicleRequest fields => [CustomerItemDTO {Data: new id}]
            [ServiceFunction.UpdateVehicle] = "PUT api/Customer/Vehicles",                       // json UpdateVehicleRequest fields => [CustomerItemDTO]
            [ServiceFunction.DeleteVehicle] = "DELETE api/Customer/Vehicles",                    // q vehicleId => -
            [ServiceFunction.GetPropertyList] = "GET api/Customer/Properties",                   // => [Property]
            [ServiceFunction.CreateProperty] = "POST api/Customer/Properties",                   // json UpdatePropertyRequest fields => [CustomerItemDTO {Data: new id}]
            [ServiceFunction.UpdateProperty] = "PUT api/Customer/Properties",                    // json UpdatePropertyRequest fields => [CustomerItemDTO]
            [ServiceFunction.DeleteProperty] = "DELETE api/Customer/Properties",                 // q houseId => -
            [ServiceFunction.GetPropertyType] = "GET api/Customer/PropertyTypes",                // => ["type"]
            [ServiceFunction.GetDependantList] = "GET api/Customer/Dependants",                  // => [Dependant]
            [ServiceFunction.AddDependant] = "POST api/Customer/Dependants",                     // json UpdateDependantRequest fields => [CustomerItemDTO {Data: new id}]
            [ServiceFunction.UpdateDependant] = "PUT api/Customer/Dependants",                   // json UpdateDependantRequest fields => [CustomerItemDTO]
            [ServiceFunction.DeleteDependant] = "DELETE api/Customer/Dependants",                // q dependantId => -
            [ServiceFunction.AddAccompaniment] = "POST api/Customer/Accompaniment",              // json {Data: Accompaniment} => "id"
            [ServiceFunction.EditAccompaniment] = "PUT api/Customer/Accompaniment",              // json {Data: Accompaniment} => "id"
            [ServiceFunction.GetAccompaniment] = "GET api/Customer/Accompaniment",               // => AccompanimentDTO {Data}
            [ServiceFunction.DeleteAccompaniment] = "DELETE api/Customer/Accompaniment",         // => -
            [ServiceFunction.GetDashboardBeneficiaries] = "GET api/Customer/Dashboard/Beneficiaries", // => [DashboardBeneficiary]
            [ServiceFunction.GetDashboardBAP] = "GET api/Customer/Dashboard/BAP",                // => [DashboardBeneficiary]
            [ServiceFunction.GetDashboardPorfolio] = "GET api/Customer/Dashboard/Portfolio",     // => [DashboardPorfolio]
            [ServiceFunction.GetFutureNeeds] = "GET api/Customer/FutureNeeds",                   // => GetFutureNeedDTO {Data: {savings, retirement, incomeProtection, bigInvestmentPlan, Health}}
            [ServiceFunction.UpdateFutureNeeds] = "POST api/Customer/FutureNeeds",               // json {Data: FutureNeeds} => -
            [ServiceFunction.RiskProfileGet] = "GET api/Customer/RiskProfile",                   // q id (user) => [GetNeedQuestionsDTO {Questions}]
            [ServiceFunction.RiskProfileUpdate] = "POST api/Customer/RiskProfile",               // json {Data: [Question]} => -
            [ServiceFunction.CoverageGet] = "GET api/Customer/Coverage",                         // q id (user) => [GetNeedQuestionsDTO {Questions}]
            [ServiceFunction.CoverageUpdate] = "POST api/Customer/Coverage",                     // json {Data: [Question]} => -
            [ServiceFunction.NeedAssessmentGet] = "GET api/Customer/NeedAssessment",             // q id (user) => [GetNeedQuestionsDTO {Questions}]
            [ServiceFunction.NeedAssessmentUpdate] = "POST api/Customer/NeedAssessment",         // json {Questions, Health} => -
            [ServiceFunction.GetMembershipCard] = "GET api/Customer/MembershipCard",             // q id (user) => MembershipCardDTO {Data}
            [ServiceFunction.GetMembershipCardAgent] = "GET api/Customer/MembershipCardAgent",   // q id (user), relatedId (agent) => MembershipCardDTO {Data}
            [ServiceFunction.CheckMyPlanner] = "GET api/Customer/CheckMyPlanner",                // q id (user) => MembershipCardDTO {Data}
            [ServiceFunction.GetAddressFromPostalCode] = "GET api/Customer/Address",             // q id (postal code) => [GetAddressFromPostalCodeDto {Data: AddressInfo}]
            [ServiceFunction.NationalityList] = "GET api/Customer/Nationalities",               // => NationalityDTO {Data: [NationalityData]}
            [ServiceFunction.SendEmailDownloadReport] = "POST api/Customer/SendReport",          // q id (user); json {Ids: agent ids} => SendEmailDownloadReportDTO {Data}

            // Agents
            [ServiceFunction.GetAgentByUser] = "GET api/Agents/Mine",                            // => [Agent]
            [ServiceFunction.GetAgentDetails] = "GET api/Agents/Details",                        // q id => [Agent]
            [ServiceFunction.SearchAgents] = "GET api/Agents/Search",                            // q searchText, take, skip => [Agent]
            [ServiceFunction.SearchAgentsActiveBNPL] = "GET api/Agents/SearchActiveBNPL",        // q searchText, take, skip => [AgentActiveBNPL]
            [ServiceFunction.GetAgentSuggestions] = "GET api/Agents/Suggestions",                // q searchText, take, skip => ["name"]
            [ServiceFunction.AddCustomerAgentRelationship] = "POST api/Agents/Relationship",     // q agentRefNumber, partnerRefNumber, addType => [CustomerItemDTO {Data: "true"/"false"}]
            [ServiceFunction.RemoveAgent] = "DELETE api/Agents/Relationship",                    // q agentRefNumber => bool
            [ServiceFunction.ReferAgent] = "POST api/Agents/Refer",                              // form Name, PhoneNumber, Email, ReasonForReferral => "id"
            [ServiceFunction.GetAgentPolicies] = "GET api/Agents/Policies",                      // q id (agent) => [Policy]
            [ServiceFunction.GetAgentQuotes] = "GET api/Agents/Quotes",                          // q id (agent) => [Quote]
            [ServiceFunction.GetAgentClaims] = "GET api/Agents/Claims",                          // q agentId => [Claim]
            [ServiceFunction.GetAgentRenewals] = "GET api/Agents/Renewals",                      // q agentId => [Renewal]
            [ServiceFunction.GetIMAgents] = "GET api/InsuranceMarket/Agents",                    // => [Agent]
            [ServiceFunction.GetIMProducts] = "GET api/InsuranceMarket/Products",                // => [ProductCategory]
            [ServiceFunction.GetIMToken] = "GET api/InsuranceMarket/Token",                      // q id (agent), relatedId (product category) => "token"

            // Policies, products, quotes
            [ServiceFunction.GetMyPolicies] = "GET api/Policies",                                // => [Policy]
            [ServiceFunction.GetPolicy] = "GET api/Policies/Details",                            // q id => [Policy]
            [ServiceFunction.GetPolicyByCode] = "GET api/Policies/ByCode",                       // q id (code) => [Policy]
            [ServiceFunction.AddPolicy] = "POST api/Policies",                                   // json {Policy, AgentIds, AttachmentIds} => bool
            [ServiceFunction.EditPolicy] = "PUT api/Policies",                                   // json {Data: PolicyEditationRecord} => -
            [ServiceFunction.DeletePolicy] = "DELETE api/Policies",                              // q id => -
            [ServiceFunction.GetProductsList] = "GET api/Products",                              // => [ProductCategory]
            [ServiceFunction.SearchProductCategory] = "GET api/Products/Search",                 // q productName, pageSize => [ProductCategory]
            [ServiceFunction.GetProductTypes] = "GET api/Products/Types",                        // q id (category) => [ProductType]
            [ServiceFunction.GetPremiumTypes] = "GET api/Products/PremiumTypes",                 // => [PremiumType as int]
            [ServiceFunction.GenerateQAs] = "GET api/Products/QAs",                              // q productId => [QA]
            [ServiceFunction.GetMyQuotes] = "GET api/Quotes",                                    // => [Quote]
            [ServiceFunction.GetQuote] = "GET api/Quotes/Details",                               // q id => [Quote]
            [ServiceFunction.AcceptQuote] = "POST api/Quotes/Accept",                            // q id => bool
            [ServiceFunction.DeclineQuote] = "POST api/Quotes/Decline",                          // q id => bool
            [ServiceFunction.DeleteQuote] = "DELETE api/Quotes",                                 // q id => -
            [ServiceFunction.QuoteRequest] = "GET api/QuoteRequests",                            // => [Quote]
            [ServiceFunction.GetQuoteRequestDetail] = "GET api/QuoteRequests/Details",           // q id => QuoteRequest
            [ServiceFunction.RequestQuote] = "POST api/QuoteRequests",                           // json {AgentIds, ProductId, ProductName, QuestionAndAnswers, Note} => bool
            [ServiceFunction.EditQuoteRequest] = "PUT api/QuoteRequests",                        // json as RequestQuote + QuoteRequestId => bool
            [ServiceFunction.DeleteQuoteRequest] = "DELETE api/QuoteRequests",                   // q id => bool

            // Claims and renewals
            [ServiceFunction.GetMyClaims] = "GET api/Claims",                                    // => [Claim]
            [ServiceFunction.GetClaim] = "GET api/Claims/Details",                               // q claimId => [Claim]
            [ServiceFunction.AddClaim] = "POST api/Claims",                                      // multipart Amount, PolicyCode, CompanyPolicyNumber, DateOfAccident, ClientNote, file parts => "code"
            [ServiceFunction.EditClaim] = "PUT api/Claims",                                      // multipart as AddClaim + ClaimId => "code"
            [ServiceFunction.RemoveClaim] = "DELETE api/Claims",                                 // q id (claim code) => bool
            [ServiceFunction.UploadClaimAttachment] = "POST api/Claims/Attachments",             // q claimCode; multipart Claim parts => ["file id"]
            [ServiceFunction.GetMyRenewals] = "GET api/Renewals",                                // => [Renewal]
            [ServiceFunction.GetRenewal] = "GET api/Renewals/Details",                           // q renewalId => [Renewal]
            [ServiceFunction.RenewRenewal] = "POST api/Renewals/Renew",                          // q renewalId => bool
            [ServiceFunction.DeclineRenewal] = "POST api/Renewals/Decline",                      // q renewalId => bool
            [ServiceFunction.DeleteRenewal] = "DELETE api/Renewals",                             // q id => -

            // Comments and chat
            [ServiceFunction.GetCommentList] = "GET api/Comments",                               // q postType, postId, take, skip, startDateTime => [Comment]
            [ServiceFunction.AddComment] = "POST api/Comments",                                  // multipart PostType, PostId, Content, file => [CustomerItemDTO {Data: id}]
            [ServiceFunction.AddCommentFiles] = "POST api/Comments/Files",                       // multipart as AddComment => [CustomerItemDTO {Data: id}]
            [ServiceFunction.DeleteComments] = "POST api/Comments/Delete",                       // json {Ids} => -
            [ServiceFunction.GetChatMessages] = "GET api/Chat",                                  // q agentIdentityId, take, skip, startDateTime => [ChatMessage]
            [ServiceFunction.AddChatMessage] = "POST api/Chat",                                  // form AgentId, Content, FileId, IsFile => ChatMessage
            [ServiceFunction.AddChatFiles] = "POST api/Chat/Files",                              // q fileModule=Chat; multipart file (image/png) => "file id" (then AddChatMessage)
            [ServiceFunction.DeleteMessages] = "POST api/Chat/Delete",                           // q id (agent); json {Ids} => -
            [ServiceFunction.UploadFile] = "POST api/File",                                      // q fileModule; multipart file (image/png or application/pdf) => "file id"

            // Concierge and assistance
            [ServiceFunction.GetConciergeAssistance] = "GET api/Services",                       // => [ConciergeAndAssistance]
            [ServiceFunction.GetConciergeAssistanceDetails] = "GET api/Services/Details",        // q serviceId => [ConciergeAndAssistance]
            [ServiceFunction.GetConciergeAssistanceByCommentId] = "GET api/Services/ByComment",  // q id (comment) => [ConciergeAndAssistance]
            [ServiceFunction.ConciergeAndAssistanceAddCallMeBack] = "POST api/Services/CallMeBack", // form ConciergeAndAssistanceId => "id"
            [ServiceFunction.GetMyServicesCommentList] = "GET api/Services/Comments",            // q id (service), startDate, take, skip => [Comment]
            [ServiceFunction.AddMyServicesComment] = "POST api/Services/Comments",               // multipart ServiceId, Content, file => "id"

            // News, posts, notifications
            [ServiceFunction.GetNewsPromotion] = "GET api/News",                                 // q startDate, take, skip, type, category => [NewPromotion]
            [ServiceFunction.FavoriteList] = "GET api/News/Favorites",                           // q as GetNewsPromotion => [NewPromotion]
            [ServiceFunction.GetListPost] = "GET api/News/Posts",                                // q id (agent identity), startDate, take, skip => [NewPromotion]
            [ServiceFunction.GetNewsPromotionDetails] = "GET api/News/Details",                  // q newsId => [NewPromotion]
            [ServiceFunction.DeleteNewsPromotion] = "DELETE api/News",                           // q id => -
            [ServiceFunction.InterestNews] = "POST api/News/Interest",                           // q id => -
            [ServiceFunction.CheckInterestedCondition] = "GET api/News/CanInterest",             // q id (customer) => CheckInterestedConditionDTO {Data {Condition}}
            [ServiceFunction.PinNews] = "POST api/News/Pin",                                     // json {Data: PinNews} => -
            [ServiceFunction.UpdateViewOfNews] = "POST api/News/View",                           // q id => -
            [ServiceFunction.NewsPublishPost] = "POST api/News/Posts",                           // json {Data: NewsPost} => NewPromotion
            [ServiceFunction.NewsEditPost] = "PUT api/News/Posts",                               // json {Data: NewsPost} => NewPromotion
            [ServiceFunction.NewsDeletePost] = "DELETE api/News/Posts",                          // q id => bool
            [ServiceFunction.NewsPostAddComment] = "POST api/News/Comments",                     // json {Data: NewsPostComment} => "id"
            [ServiceFunction.NewsPostGetComments] = "GET api/News/Comments",                     // q id (news), take, skip => [NewsPostCommentDetails]
            [ServiceFunction.GetPostcard] = "GET api/Postcards",                                 // q id, relatedId (postcard relation) => Postcard
            [ServiceFunction.GetScheduledEmailDetails] = "GET api/Postcards/ScheduledEmail",     // q id, relatedId (policy) => ScheduledEmailDetails
            [ServiceFunction.GetNotifications] = "GET api/Notifications",                        // q take (range) => [Notification]
            [ServiceFunction.UnreadCount] = "GET api/Notifications/UnreadCount",                 // => int
            [ServiceFunction.MarkAsRead] = "POST api/Notifications/Read",                        // json {Ids} => bool
            [ServiceFunction.MarkAsViewed] = "POST api/Notifications/Viewed",                    // => -
            [ServiceFunction.DeleteNotification] = "POST api/Notifications/Delete",              // json {Ids} => -

            // Documents
            [ServiceFunction.GetDocuments] = "GET api/Documents",                                // => [Document]
            [ServiceFunction.GetDocument] = "GET api/Documents/Details",                         // q id => [Document]
            [ServiceFunction.AddDocument] = "POST api/Documents",                                // multipart Type, Number, Title, Subtitle, Notes, AgentIdentityUserIds, Attachment, File parts => "id"
            [ServiceFunction.EditDocument] = "PUT api/Documents",                                // multipart as AddDocument + DocumentId => -
            [ServiceFunction.DeleteDocument] = "DELETE api/Documents",                           // q id => bool

            // GrabPay
            [ServiceFunction.BindingGrabPay] = "POST api/GrabPay/Binding",                       // q id (user) => BindingGrabPayDTO {Data {code, url}}
            [ServiceFunction.SaveGrabPayCode] = "POST api/GrabPay/Code",                         // q id (code) => SaveGrabPayCodeDTO {Data {code: 0 when saved, description}}
            [ServiceFunction.GetGrabPayStatus] = "GET api/GrabPay/Status",                       // => GetGrabPayStatusDTO {Data {bindStatus, linkStatus, partnerTxID}}
            [ServiceFunction.GetGrabPayId] = "GET api/GrabPay/Id",                               // => GetGrabPayIdDTO {Data: "id"}
            [ServiceFunction.UnbindingGrabPay] = "POST api/GrabPay/Unbind",                      // q id => UnbindGrabPayDTO {Data {code: 0 when unbound, description}}
            [ServiceFunction.GetGrabPayWalletBalance] = "GET api/GrabPay/Balance",               // => GetGrabPayBalanceDTO {Data: GrabPayBalance}
            [ServiceFunction.PayWithGrabPay] = "POST api/GrabPay/Charge",                        // json {PartnerId, SessionId, Amount, Fee, TotalAmount, Description} => GrabPayChargeDTO {Data: GrabPayChargeInfo}
            [ServiceFunction.GrabPayChargeInit] = "POST api/GrabPay/ChargeInit",                 // json {PartnerId, TxId, Amount, Fee, TotalAmount, Description, DeviceId, Latitude, Longitude} => "redirect url"
            [ServiceFunction.GrabPayComplete] = "POST api/GrabPay/Complete",                     // q agentId, sessionId, transactionId, code => GrabPayComplete {Status, Referraltransaction}
            [ServiceFunction.SendEmailGrabPay] = "POST api/GrabPay/SendEmail",                   // => -

            // Clinics
            [ServiceFunction.GetClinicSuggestions] = "GET api/Clinics/Suggestions",              // q name, speciality => ClinicSuggestionsDTO {Data {Total, FullertonNames}}
            [ServiceFunction.GetClinicListByRadius] = "GET api/Clinics/ByRadius",                // q lat, lon, name, speciality, pageIndex => ClinicsFilterDTO {Data {Total, FullertonAddress: [ClinicInfo]}}
            [ServiceFunction.GetClinicListTopNearby] = "GET api/Clinics/TopNearby",              // q lat, lon, name, speciality => ClinicsFilterDTO
            [ServiceFunction.GetClinicType] = "GET api/Clinics/Types",                           // => ListStringDTO {Data}
            [ServiceFunction.GetClinicSpecialities] = "GET api/Clinics/Specialities",            // => ListStringDTO {Data}
            [ServiceFunction.GetClinicLocations] = "GET api/Clinics/Locations",                  // => ClinicLocationDTO {Data}
            [ServiceFunction.ClinicDetail] = "GET api/Clinics/Details",                          // q id => ClinicDetailDTO {Data}
            [ServiceFunction.CheckIn] = "POST api/Clinics/CheckIn",                              // form BraririoId, MyLocationLat/Long, ClinicLocationLat/Long => CheckInResponse
            [ServiceFunction.CurrentCheckIn] = "GET api/Clinics/CheckIn",                        // => CheckIn
            [ServiceFunction.PreCheckIn] = "POST api/Clinics/PreCheckIn",                        // q lat, lon => -
            [ServiceFunction.Checkout] = "POST api/Clinics/Checkout",                            // q id => CheckoutDTO {Data: bool}
            [ServiceFunction.RatingSave] = "POST api/Clinics/Rating",                            // form BraririoId, SatisfactionScore, TimeScore, Comment => SaveRatingDTO {Data}

            // Tenant, bookings, analytics
            [ServiceFunction.GetTenantInfo] = "GET api/Tenant/Info",                             // => "info"
            [ServiceFunction.GetTenantConfigs] = "GET api/Tenant/Configs",                       // q id (tenant key) => ConfigData
            [ServiceFunction.GetTenantReferralMessage] = "GET api/Tenant/ReferralMessage",       // => TenantReferralMessageDTO {Data {ReferralMessage}}
            [ServiceFunction.GetBookings] = "GET api/Bookings",                                  // q id (agent), take, skip => [Booking]
            [ServiceFunction.MyBooking] = "GET api/Bookings/Details",                            // q id => Booking
            [ServiceFunction.UpdateBookingStatus] = "POST api/Bookings/Status",                  // q id, status => bool
            [ServiceFunction.DeleteBooking] = "DELETE api/Bookings",                             // q id => bool
            [ServiceFunction.AnalyticsTrack] = "POST api/Analytics/Track",                       // json {Data: FeatureAnalytics} => bool
        };

        public static ServiceMethod Method(ServiceFunction function)
        {
            return (ServiceMethod)System.Enum.Parse(typeof(ServiceMethod), _routes[function].Split(' ')[0], true);
        }

        public static string Path(ServiceFunction function)
        {
            return _routes[function].Split(' ')[1];
        }
    }
}
