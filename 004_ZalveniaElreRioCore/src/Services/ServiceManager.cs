/*
 * Maps each remote operation onto a ServiceFunction plus a request object and sends it through
 * Send. Send attaches the cached user's token and passes the request to IServiceClient with the
 * method and path that ServiceRoutes gives for that function. Get, Call, ById and Page are thin
 * wrappers over Send that fix the reply shape: BaseResponse<TData>.Content, nothing, an "id"
 * query, or a paged query. The only mutable state is _tokenUser. It is loaded lazily from the
 * repository, replaced by each sign-in and emptied by ClearToken. Dedicated response classes such
 * as GetRenewalsResponse are used where their RepairData fills image URLs through GetImageUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition.Interfaces.Repository;
using Dorveza.Core.Services.RF;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Essentials;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Request;
using Zalvenia.ElreRio.Core.Services.Request.CommentRequest;
using Zalvenia.ElreRio.Core.Services.Request.CoreRequest;
using Zalvenia.ElreRio.Core.Services.Request.LOBRequest;
using Zalvenia.ElreRio.Core.Services.Response;

namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// IServiceManager over IServiceClient: each call sends its request to the path ServiceRoutes
    /// gives its ServiceFunction, with the signed-in user's token (from the last sign-in, else the
    /// user kept in the repository), and returns what the reply holds.
    /// </summary>
    public class ServiceManager : IServiceManager
    {
        /// <summary>
        /// Performs the actual exchange. Every remote call in this class reaches it only through
        /// Send.
        /// </summary>
        private readonly IServiceClient _serviceClient;
        /// <summary>
        /// Read only in Send, to find a stored user when none is cached. If it is null, no user is
        /// found and calls go out without a token.
        /// </summary>
        private readonly IRepository _repository;
        /// <summary>
        /// Source of the AccessToken, TokenType and RefreshToken copied onto each tokened request.
        /// Sign-ins set it, Send fills it from the repository when empty, and ClearToken resets it
        /// to null.
        /// </summary>
        private User _tokenUser;

        public ServiceManager(IServiceClient serviceClient, IRepository repository)
        {
            _serviceClient = serviceClient;
            _repository = repository;
        }

        /// <summary>
        /// Address of an uploaded file (image or document) under the content address; a
        /// thumbnail is asked for with isThumbnail.
        /// </summary>
        public static string GetImageUrl(string fileId, bool isThumbnail = false)
        {
            // Resolved through SimpleIoc on each call because this method is static. TrimEnd
            // removes trailing slashes so exactly one separates the base from "api". Example:
            // fileId "abc" with isThumbnail true gives "{base}/api/File/abc?thumbnail=true". A
            // null fileId gives "{base}/api/File/".
            var contentUrl = SimpleIoc.Default.GetInstance<IServiceConfig>().ServiceContentUrl.TrimEnd('/');
            return $"{contentUrl}/api/File/{fileId}" + (isThumbnail ? "?thumbnail=true" : string.Empty);
        }

        #region Sending

        /// <summary>
        /// Shared path for every remote call. With withToken false, both the cache and the
        /// repository are skipped, so sign-in calls never carry an old token even when a user is
        /// cached. The reply object comes back unchanged from IServiceClient.
        /// </summary>
        private TResponse Send<TRequest, TResponse>(ServiceFunction function, TRequest request, bool withToken = true)
            where TRequest : BaseRequest, new()
            where TResponse : BaseResponse, new()
        {
            // The assignment inside ?? caches the repository user, so later calls skip the lookup.
            // A null result is not cached, so the repository is asked again next time.
            var user = withToken ? _tokenUser ?? (_tokenUser = _repository?.GetAll<User>().FirstOrDefault()) : null;
            // A user without an AccessToken sends the request bare rather than with an empty
            // token.
            if (user != null && !string.IsNullOrEmpty(user.AccessToken))
            {
                request.TokenAuthentication = user.AccessToken;
                // An empty or null TokenType falls back to "Bearer", for example. A stored
                // "bearer" is kept as it is.
                request.TokenType = string.IsNullOrEmpty(user.TokenType) ? "Bearer" : user.TokenType;
                request.TokenRefresh = user.RefreshToken;
            }
            // Method and path are looked up from ServiceRoutes for the same function on every
            // call. The request object carries only the parameters and the token fields.
            return _serviceClient.InvokeService<TRequest, TResponse>(request, ServiceRoutes.Method(function), ServiceRoutes.Path(function));
        }

        /// <summary>
        /// Uses the generic BaseResponse&lt;TData&gt; instead of a dedicated response class and
        /// returns only its Content. For a value type such as bool or int, an unset Content reads
        /// as false or 0.
        /// </summary>
        private TData Get<TRequest, TData>(ServiceFunction function, TRequest request)
            where TRequest : BaseRequest, new()
        {
            return Send<TRequest, BaseResponse<TData>>(function, request).Content;
        }

        /// <summary>
        /// Sends with a token and discards the reply object entirely.
        /// </summary>
        private void Call<TRequest>(ServiceFunction function, TRequest request)
            where TRequest : BaseRequest, new()
        {
            Send<TRequest, BaseResponse>(function, request);
        }

        /// <summary>
        /// Wraps the single id as the "id" query value and returns the Content typed as TData.
        /// </summary>
        private TData ById<TData>(ServiceFunction function, string id)
        {
            return Get<IdRequest, TData>(function, new IdRequest { Id = id });
        }

        /// <summary>
        /// take and skip are always sent, since they are plain ints. Example: take 20 and skip 40
        /// asks for the third page of 20. Null id, searchText or startDate stay null.
        /// </summary>
        private List<TData> Page<TData>(ServiceFunction function, string id, string searchText, DateTime? startDate, int take, int skip)
        {
            return Get<PageRequest, List<TData>>(function, new PageRequest { Id = id, SearchText = searchText, StartDate = startDate, Take = take, Skip = skip });
        }

        /// <summary>
        /// Shared by the password and SingPass sign-ins. Order matters. The cache is cleared first,
        /// so a sign-in that throws leaves no earlier user behind. The request then goes without a
        /// token, and the returned user becomes the token user.
        /// </summary>
        private User SignIn<TRequest>(ServiceFunction function, TRequest request)
            where TRequest : BaseRequest, new()
        {
            ClearToken();
            // LoginResponse.Content is the signed-in user with its tokens. If it is null,
            // _tokenUser stays null, and the next tokened call falls back to the repository user.
            var user = Send<TRequest, LoginResponse>(function, request, false).Content;
            _tokenUser = user;
            return user;
        }

        #endregion

        #region MISC

        /// <summary>
        /// Password sign-in through SignIn. LoginRequest already presets grant_type.
        /// </summary>
        public User Login(string username, string password) => SignIn(ServiceFunction.LoginEmail, new LoginRequest { Username = username, Password = password });

        public void InterestNews(string newsId) => Call(ServiceFunction.InterestNews, new IdRequest { Id = newsId });

        public void PinNews(PinNews pinNews) => Call(ServiceFunction.PinNews, new JsonRequest<PinNews> { Data = pinNews });

        /// <summary>
        /// Gives false when the reply, its Data or CanInterest is missing.
        /// </summary>
        public bool CanInterest(string customerId) => ById<CheckInterestedConditionDTO>(ServiceFunction.CheckInterestedCondition, customerId)?.Data?.CanInterest ?? false;

        /// <summary>
        /// Reads Data, not Content, from GetRiskProfileResponse.
        /// </summary>
        public IEnumerable<Question> GetRiskProfile(string userId) => Send<IdRequest, GetRiskProfileResponse>(ServiceFunction.RiskProfileGet, new IdRequest { Id = userId }).Data;

        /// <summary>
        /// Registration goes out with the token attached if a user is cached, like every tokened
        /// call. The reply is ignored.
        /// </summary>
        public void Register(string username, string email, string password, string confirmPassword, string referralCode) =>
            Call(ServiceFunction.RegisterEmail, new RegisterRequest { Username = username, Email = email, Password = password, ConfirmPassword = confirmPassword, ReferralCode = referralCode });

        public void UpdateRiskProfile(IEnumerable<Question> questions) => Call(ServiceFunction.RiskProfileUpdate, new JsonRequest<IEnumerable<Question>> { Data = questions });

        /// <summary>
        /// Unlike Register, returns the Content as PhoneNumberConfirmationInfo, for the phone
        /// confirmation step that follows.
        /// </summary>
        public PhoneNumberConfirmationInfo RegisterByPhone(string username, string phoneNumber, string password, string confirmPassword, string referralCode) =>
            Get<RegisterByPhoneRequest, PhoneNumberConfirmationInfo>(ServiceFunction.RegisterPhoneNumber, new RegisterByPhoneRequest { Username = username, PhoneNumber = phoneNumber, Password = password, ConfirmPassword = confirmPassword, ReferralCode = referralCode });

        /// <summary>
        /// Drops only the cached user and leaves the repository untouched. The next tokened call
        /// therefore reloads the first stored User, if one exists.
        /// </summary>
        public void ClearToken()
        {
            _tokenUser = null;
        }

        #endregion

        #region Agents

        /// <summary>
        /// The dedicated response class is used, and its Content list is returned as is.
        /// </summary>
        public List<Quote> GetAgentQuotes(string agentId) => Send<IdRequest, GetAgentQuotesResponse>(ServiceFunction.GetAgentQuotes, new IdRequest { Id = agentId }).Content;

        public List<Agent> GetAgentByUser() => Send<EmptyRequest, GetAgentByUserResponse>(ServiceFunction.GetAgentByUser, new EmptyRequest()).Content;

        /// <summary>
        /// The profile arrives as a list. FirstOrDefault returns null when Content is null or
        /// empty.
        /// </summary>
        public Agent GetAgentDetails(string agentId) => Send<IdRequest, GetAgentProfileResponse>(ServiceFunction.GetAgentDetails, new IdRequest { Id = agentId }).Content?.FirstOrDefault();

        public List<Policy> GetAgentPolicies(string agentId) => Send<IdRequest, GetAgentPoliciesResponse>(ServiceFunction.GetAgentPolicies, new IdRequest { Id = agentId }).Content;

        public Policy GetPolicy(string policyId) => Send<IdRequest, GetPolicyResponse>(ServiceFunction.GetPolicy, new IdRequest { Id = policyId }).Content?.FirstOrDefault();

        /// <summary>
        /// The policy code travels as the "id" query value, just like a policy id does in
        /// GetPolicy.
        /// </summary>
        public Policy GetPolicyByCode(string policyCode) => Send<IdRequest, GetPolicyResponse>(ServiceFunction.GetPolicyByCode, new IdRequest { Id = policyCode }).Content?.FirstOrDefault();

        public Quote GetQuote(string quoteId) => Send<IdRequest, GetQuoteResponse>(ServiceFunction.GetQuote, new IdRequest { Id = quoteId }).Content?.FirstOrDefault();

        /// <summary>
        /// Builds the PageRequest directly with SearchAgentsResponse rather than through Page. Id
        /// and StartDate stay unset.
        /// </summary>
        public List<Agent> SearchAgents(string searchText, int take, int skip) =>
            Send<PageRequest, SearchAgentsResponse>(ServiceFunction.SearchAgents, new PageRequest { SearchText = searchText, Take = take, Skip = skip }).Content;

        /// <summary>
        /// Goes through Page with no id and no start date, so only searchText, take and skip are
        /// set.
        /// </summary>
        public List<AgentActiveBNPL> SearchAgentsActiveBNPL(string searchText, int take, int skip) => Page<AgentActiveBNPL>(ServiceFunction.SearchAgentsActiveBNPL, null, searchText, null, take, skip);

        /// <summary>
        /// Returns plain suggestion strings in the order the reply's Content holds them.
        /// </summary>
        public List<string> GetAgentSuggestions(string searchText, int take, int skip) => Page<string>(ServiceFunction.GetAgentSuggestions, null, searchText, null, take, skip);

        /// <summary>
        /// The reply's Data is text. Only a value that bool.TryParse reads as true gives true, and
        /// null or any other text gives false. addType defaults to 2 and partnerRefNumber to an
        /// empty string.
        /// </summary>
        public bool AddAgentRelationship(string agentrefNumber, int addType = 2, string partnerRefNumber = "") =>
            bool.TryParse(Send<AddAgentRelationshipRequest, AddAgentRelationshipResponse>(ServiceFunction.AddCustomerAgentRelationship, new AddAgentRelationshipRequest { agentRefNumber = agentrefNumber, addType = addType, partnerRefNumber = partnerRefNumber }).Data, out var added) && added;

        public bool RemoveAgent(string refNumber) => Get<RemoveAgentRequest, bool>(ServiceFunction.RemoveAgent, new RemoveAgentRequest { RefNumber = refNumber });

        /// <summary>
        /// SetRefer copies the agent's fields onto the request. The reply's Content string is
        /// returned.
        /// </summary>
        public string ReferAgent(Agent agent)
        {
            var request = new ReferAgentRequest();
            request.SetRefer(agent);
            return Get<ReferAgentRequest, string>(ServiceFunction.ReferAgent, request);
        }

        /// <summary>
        /// Reuses SearchAgentsResponse for the quick-buy agent list and sends no parameters.
        /// </summary>
        public IEnumerable<Agent> GetQuickBuyAgents() => Send<EmptyRequest, SearchAgentsResponse>(ServiceFunction.GetIMAgents, new EmptyRequest()).Content;

        /// <summary>
        /// The market's categories as IMProductCategory, each with its market address (IMUrl), as
        /// agent selection takes them; icons as GetProductsResponse repairs them.
        /// </summary>
        public IEnumerable<ProductCategory> GetInsuranceMarketProductCategories()
        {
            // Fetched as IMProductCategory and returned as the ProductCategory base type, so
            // callers that need IMUrl must cast.
            var categories = Get<EmptyRequest, List<IMProductCategory>>(ServiceFunction.GetIMProducts, new EmptyRequest());
            // Icons get thumbnail URLs. A null list is returned as null, with no URLs filled.
            categories?.ForEach(x => x.IconURL = GetImageUrl(x.IconId, true));
            return categories;
        }

        /// <summary>
        /// agentId is sent as "id" and productCategoryId as "relatedId". The token comes back as
        /// the Content string.
        /// </summary>
        public string GetInsuranceMarketToken(string agentId, string productCategoryId) => Get<IdPairRequest, string>(ServiceFunction.GetIMToken, new IdPairRequest { Id = agentId, RelatedId = productCategoryId });

        #endregion

        #region Customers

        public List<Policy> GetMyPolicies() => Send<EmptyRequest, GetMyPoliciesResponse>(ServiceFunction.GetMyPolicies, new EmptyRequest()).Content;

        /// <summary>
        /// The profile arrives as a list. Only its first user, or null, is returned.
        /// </summary>
        public User GetMyProfile() => Send<EmptyRequest, GetProfileResponse>(ServiceFunction.GetMyProfile, new EmptyRequest()).Content?.FirstOrDefault();

        public List<Vehicle> GetVehicleList() => Send<EmptyRequest, GetVehicleListResponse>(ServiceFunction.GetVehicleList, new EmptyRequest()).Content;

        /// <summary>
        /// Add and update both fill UpdateVehicleRequest the same way. They differ only in route
        /// and response class, and each returns the reply's Data string.
        /// </summary>
        public string AddVehicle(Vehicle vehicle)
        {
            var request = new UpdateVehicleRequest();
            request.UpdateVehicle(vehicle);
            return Send<UpdateVehicleRequest, AddVehicleResponse>(ServiceFunction.AddVehicle, request).Data;
        }

        public string UpdateVehicle(Vehicle vehicle)
        {
            var request = new UpdateVehicleRequest();
            request.UpdateVehicle(vehicle);
            return Send<UpdateVehicleRequest, UpdateVehicleResponse>(ServiceFunction.UpdateVehicle, request).Data;
        }

        /// <summary>
        /// The reply's Data is ignored. A failure shows only through what Send or IServiceClient
        /// does.
        /// </summary>
        public void DeleteVehicle(string vehicleId) => Send<DeleteVehicleRequest, DeleteVehicleResponse>(ServiceFunction.DeleteVehicle, new DeleteVehicleRequest { VehicleId = vehicleId });

        public List<Property> GetPropertyList() => Send<EmptyRequest, GetPropertyListResponse>(ServiceFunction.GetPropertyList, new EmptyRequest()).Content;

        /// <summary>
        /// Same pattern as AddVehicle: UpdatePropertyRequest is filled from property, and the Data
        /// string of the create response is returned.
        /// </summary>
        public string CreateProperty(Property property)
        {
            var request = new UpdatePropertyRequest();
            request.UpdateProperty(property);
            return Send<UpdatePropertyRequest, CreatePropertyResponse>(ServiceFunction.CreateProperty, request).Data;
        }

        public string UpdateProperty(Property property)
        {
            var request = new UpdatePropertyRequest();
            request.UpdateProperty(property);
            return Send<UpdatePropertyRequest, UpdatePropertyResponse>(ServiceFunction.UpdateProperty, request).Data;
        }

        public void DeleteProperty(string propertyId) => Send<DeletePropertyRequest, DeletePropertyResponse>(ServiceFunction.DeleteProperty, new DeletePropertyRequest { PropertyId = propertyId });

        /// <summary>
        /// Property types come back as plain strings through the generic Content.
        /// </summary>
        public List<string> GetPropertyTypeList() => Get<EmptyRequest, List<string>>(ServiceFunction.GetPropertyType, new EmptyRequest());

        public List<Quote> GetMyQuotes() => Send<EmptyRequest, GetMyQuotesResponse>(ServiceFunction.GetMyQuotes, new EmptyRequest()).Content;

        public List<Dependant> GetDependantList() => Send<EmptyRequest, GetDependantListResponse>(ServiceFunction.GetDependantList, new EmptyRequest()).Content;

        /// <summary>
        /// Add and update share UpdateDependantRequest and SetDependant. Only the route and
        /// response class differ.
        /// </summary>
        public string AddDependant(Dependant dependant)
        {
            var request = new UpdateDependantRequest();
            request.SetDependant(dependant);
            return Send<UpdateDependantRequest, AddDependantResponse>(ServiceFunction.AddDependant, request).Data;
        }

        public string UpdateDependant(Dependant dependant)
        {
            var request = new UpdateDependantRequest();
            request.SetDependant(dependant);
            return Send<UpdateDependantRequest, UpdateDependantResponse>(ServiceFunction.UpdateDependant, request).Data;
        }

        public void DeleteDependant(string dependantId) => Send<DeleteDependantRequest, DeleteDependantResponse>(ServiceFunction.DeleteDependant, new DeleteDependantRequest { DependantId = dependantId });

        /// <summary>
        /// Returns the reply's Data string, not the updated user.
        /// </summary>
        public string UpdateProfile(User user)
        {
            var request = new UpdateProfileRequest();
            request.UpdateProfile(user);
            return Send<UpdateProfileRequest, UpdateProfileResponse>(ServiceFunction.UpdateProfile, request).Data;
        }

        public List<DashboardBeneficiary> GetDashboardBeneficiaries() => Send<GetDashboardBeneficiariesRequest, GetDashboardBeneficiariesResponse>(ServiceFunction.GetDashboardBeneficiaries, new GetDashboardBeneficiariesRequest()).Content;

        public List<DashboardPorfolio> GetDashboardPorfolio() => Send<GetDashboardPorfolioRequest, GetDashboardPorfolioResponse>(ServiceFunction.GetDashboardPorfolio, new GetDashboardPorfolioRequest()).Content;

        /// <summary>
        /// Reuses the beneficiaries response class for the BAP dashboard, with its own request and
        /// route.
        /// </summary>
        public List<DashboardBeneficiary> GetDashboardBAP() => Send<GetDashboardBAPRequest, GetDashboardBeneficiariesResponse>(ServiceFunction.GetDashboardBAP, new GetDashboardBAPRequest()).Content;

        /// <summary>
        /// These deletes send only the id and ignore the reply.
        /// </summary>
        public void DeleteQuote(string quoteId) => Call(ServiceFunction.DeleteQuote, new IdRequest { Id = quoteId });

        public void DeleteRenewal(string renewalId) => Call(ServiceFunction.DeleteRenewal, new IdRequest { Id = renewalId });

        public void DeletePolicy(string policyId) => Call(ServiceFunction.DeletePolicy, new IdRequest { Id = policyId });

        public void DeleteNewPromotion(string newPromotionId) => Call(ServiceFunction.DeleteNewsPromotion, new IdRequest { Id = newPromotionId });

        public List<ProductCategory> GetProductsList() => Send<EmptyRequest, GetProductsResponse>(ServiceFunction.GetProductsList, new EmptyRequest()).Content;

        /// <summary>
        /// size is sent as PageSize. The reply goes through GetProductsResponse, like
        /// GetProductsList.
        /// </summary>
        public List<ProductCategory> SearchProductCategory(string productName, int size) =>
            Send<SearchProductCategoryRequest, GetProductsResponse>(ServiceFunction.SearchProductCategory, new SearchProductCategoryRequest { ProductName = productName, PageSize = size }).Content;

        /// <summary>
        /// The category id is sent as "id". The types come back through the generic Content.
        /// </summary>
        public List<ProductType> GetProductTypes(string categoryId) => ById<List<ProductType>>(ServiceFunction.GetProductTypes, categoryId);

        public List<Definition.Enums.PremiumType> GetPremiumTypes() => Get<EmptyRequest, List<Definition.Enums.PremiumType>>(ServiceFunction.GetPremiumTypes, new EmptyRequest());

        /// <summary>
        /// Sends the policy, agent ids and attachment ids as one JSON body and returns the Content
        /// flag.
        /// </summary>
        public bool AddPolicy(Policy policy, string[] agents, string[] attachments) =>
            Get<AddPolicyRequest, bool>(ServiceFunction.AddPolicy, new AddPolicyRequest { Policy = policy, AgentIds = agents, AttachmentIds = attachments });

        /// <summary>
        /// Wraps the edit record as the "Data" JSON body. The reply is ignored.
        /// </summary>
        public void UpdatePolicy(PolicyEditationRecord record) => Call(ServiceFunction.EditPolicy, new JsonRequest<PolicyEditationRecord> { Data = record });

        #endregion

        #region Concierge and assistance

        /// <summary>
        /// Both concierge reads use GetConciergeAndAssistanceResponse, so IconUrl is filled from
        /// IconId.
        /// </summary>
        public List<ConciergeAndAssistance> GetConciergeAndAssistanceList() => Send<GetConciergeAndAssistanceRequest, GetConciergeAndAssistanceResponse>(ServiceFunction.GetConciergeAssistance, new GetConciergeAndAssistanceRequest()).Content;

        public ConciergeAndAssistance GetConciergeAssistance(string id) =>
            Send<GetConciergeAndAssistanceDetailsRequest, GetConciergeAndAssistanceResponse>(ServiceFunction.GetConciergeAssistanceDetails, new GetConciergeAndAssistanceDetailsRequest { ConciergeAndAssistanceId = id }).Content?.FirstOrDefault();

        /// <summary>
        /// Looks the service up by one of its comment ids rather than by its own id. The first
        /// match, or null, is returned.
        /// </summary>
        public ConciergeAndAssistance GetConciergeAssistanceByCommentId(string serviceCommentId) =>
            Send<IdRequest, GetConciergeAndAssistanceResponse>(ServiceFunction.GetConciergeAssistanceByCommentId, new IdRequest { Id = serviceCommentId }).Content?.FirstOrDefault();

        /// <summary>
        /// Returns the reply's Content string for the call-me-back entry.
        /// </summary>
        public string CallMeBack(string conciergeAndAssistanceId) => Get<CallMeBackRequest, string>(ServiceFunction.ConciergeAndAssistanceAddCallMeBack, new CallMeBackRequest { ConciergeAndAssistanceId = conciergeAndAssistanceId });

        /// <summary>
        /// Reuses PageRequest: the service id goes as "id" and startDate as "startDate". Search
        /// text stays unset.
        /// </summary>
        public List<Comment> GetMyServicesCommentList(string conciergeAndAssistanceId, DateTime startDate, int take, int skip) =>
            Send<PageRequest, GetCommentListResponse>(ServiceFunction.GetMyServicesCommentList, new PageRequest { Id = conciergeAndAssistanceId, StartDate = startDate, Take = take, Skip = skip }).Content;

        /// <summary>
        /// comment.ImageData is wrapped as the single file part, and MyServicesId becomes
        /// ServiceId. Content returns the new comment's string.
        /// </summary>
        public string AddMyServicesComment(Comment comment) =>
            Get<AddServiceCommentRequest, string>(ServiceFunction.AddMyServicesComment, new AddServiceCommentRequest { ServiceId = comment.MyServicesId, Content = comment.Content, DataFiles = new List<byte[]> { comment.ImageData } });

        #endregion

        #region User

        /// <summary>
        /// ConfirmPassword is filled with newPassword itself, so any check that the user typed it
        /// twice must happen before this call.
        /// </summary>
        public void ChangePassword(string oldPass, string newPassword) =>
            Send<ChangePasswordRequest, ChangePasswordResponse>(ServiceFunction.ChangePassword, new ChangePasswordRequest { OldPassword = oldPass, NewPassword = newPassword, ConfirmPassword = newPassword });

        /// <summary>
        /// Returns the reply's Data string.
        /// </summary>
        public string ForgotPassword(string email) => Send<ForgotPasswordRequest, ForgotPasswordResponse>(ServiceFunction.ForgotPassword, new ForgotPasswordRequest { Email = email }).Data;

        /// <summary>
        /// The avatar bytes travel as a single file part. The reply is ignored.
        /// </summary>
        public void ChangeAvatar(byte[] data) => Send<EditAvatarProfileRequest, EditAvatarProfileResponse>(ServiceFunction.ChangeAvatar, new EditAvatarProfileRequest { DataFiles = new List<byte[]> { data } });

        /// <summary>
        /// Follows the same order as SignIn: clear, send without a token, then cache the user. It
        /// is written out here because it reads Data from FacebookLoginResponse, while SignIn
        /// always reads LoginResponse.Content.
        /// </summary>
        public User FacebookLogin(string token)
        {
            ClearToken();
            var user = Send<FacebookLoginRequest, FacebookLoginResponse>(ServiceFunction.FacebookLogin, new FacebookLoginRequest { facebookAccessToken = token }, false).Data;
            _tokenUser = user;
            return user;
        }

        /// <summary>
        /// Code and state overload: signs in through SignIn with SingPassLoginRequest.
        /// </summary>
        public User SingPassLogin(string code, string state) => SignIn(ServiceFunction.SingPassLogIn, new SingPassLoginRequest { Code = code, State = state });

        /// <summary>
        /// Username, password and code overload: uses a separate route and
        /// SingPassPasswordLoginRequest.
        /// </summary>
        public User SingPassLogin(string username, string password, string code) =>
            SignIn(ServiceFunction.SingPassLogInWithPassword, new SingPassPasswordLoginRequest { Username = username, Password = password, Code = code });

        /// <summary>
        /// Returns the reply's Content string.
        /// </summary>
        public string ResendConfirmationCode(string userId) => ById<string>(ServiceFunction.ResendConfirmationCode, userId);

        public void ConfirmUserRegistrationSuccess(string userId) => Call(ServiceFunction.ConfirmUserRegistrationSuccess, new IdRequest { Id = userId });

        /// <summary>
        /// Registers or replaces the device token and returns the Content flag.
        /// </summary>
        public bool NotificationToken(string oldToken, string deviceToken, Definition.Enums.DeviceType deviceType) =>
            Get<NotificationTokenRequest, bool>(ServiceFunction.NotificationToken, new NotificationTokenRequest { OldToken = oldToken, DeviceToken = deviceToken, DeviceType = deviceType });

        /// <summary>
        /// Reuses NotificationTokenRequest with only DeviceToken set. OldToken stays null and
        /// DeviceType keeps its default value.
        /// </summary>
        public bool NotificationDeleteToken(string deviceToken) => Get<NotificationTokenRequest, bool>(ServiceFunction.NotificationDeleteToken, new NotificationTokenRequest { DeviceToken = deviceToken });

        /// <summary>
        /// Deletes the account with the current token. The cached user is not cleared here; only
        /// ClearToken or a sign-in clears it.
        /// </summary>
        public void DeleteAccount() => Call(ServiceFunction.DeleteAccount, new EmptyRequest());

        #endregion

        #region Quotes, claims, renewals

        /// <summary>
        /// Sends the agent ids, product, answers and note, and returns the Content flag.
        /// </summary>
        public bool CreateQuoteRequest(List<string> agentIds, string productId, string productName, List<QA> questionAndAnswers, string note) =>
            Get<CreateQuoteRequestRequest, bool>(ServiceFunction.RequestQuote, new CreateQuoteRequestRequest { AgentIds = agentIds, ProductId = productId, ProductName = productName, QuestionAndAnswers = questionAndAnswers, Note = note });

        /// <summary>
        /// The IEnumerables are copied to lists, and null stays null. Product id and name stay
        /// unset, since only the edit fields are filled.
        /// </summary>
        public bool EditQuoteRequest(IEnumerable<QA> questions, IEnumerable<string> agentIds, string note, string quoteRequestId) =>
            Get<EditQuoteRequestRequest, bool>(ServiceFunction.EditQuoteRequest, new EditQuoteRequestRequest { QuestionAndAnswers = questions?.ToList(), AgentIds = agentIds?.ToList(), Note = note, QuoteRequestId = quoteRequestId });

        /// <summary>
        /// Returns the generated questions through GenerateQAsResponse.Content.
        /// </summary>
        public List<QA> GenerateQAs(string productId) => Send<GenerateQAsRequest, GenerateQAsResponse>(ServiceFunction.GenerateQAs, new GenerateQAsRequest { ProductId = productId }).Content;

        public List<Quote> GetQuoteRequestList() => Send<GetQuoteRequestListRequest, GetQuoteRequestListResponse>(ServiceFunction.QuoteRequest, new GetQuoteRequestListRequest()).Content;

        public QuoteRequest GetQuoteRequestDetail(string quoteRequestId) => ById<QuoteRequest>(ServiceFunction.GetQuoteRequestDetail, quoteRequestId);

        /// <summary>
        /// These bool operations send one id and return the Content flag. A missing value reads as
        /// false.
        /// </summary>
        public bool DeleteQuoteRequest(string quoteRequestId) => ById<bool>(ServiceFunction.DeleteQuoteRequest, quoteRequestId);

        public bool AcceptQuote(string quoteId) => ById<bool>(ServiceFunction.AcceptQuote, quoteId);

        public bool DeclineQuote(string quoteId) => ById<bool>(ServiceFunction.DeclineQuote, quoteId);

        public List<Claim> GetAgentClaims(string agentId) => Send<GetAgentClaimsRequest, GetAgentClaimsResponse>(ServiceFunction.GetAgentClaims, new GetAgentClaimsRequest { AgentId = agentId }).Content;

        public List<Claim> GetMyClaims() => Send<GetMyClaimsRequest, GetMyClaimsResponse>(ServiceFunction.GetMyClaims, new GetMyClaimsRequest()).Content;

        /// <summary>
        /// Reads the claim list and returns its first element, or null.
        /// </summary>
        public Claim GetClaim(string claimId) => Send<GetClaimRequest, GetClaimResponse>(ServiceFunction.GetClaim, new GetClaimRequest { ClaimId = claimId }).Content?.FirstOrDefault();

        public string AddClaim(Claim claim)
        {
            // SetClaim copies the claim's fields onto the request before sending. The Content
            // string is returned.
            var request = new AddClaimRequest();
            request.SetClaim(claim);
            return Get<AddClaimRequest, string>(ServiceFunction.AddClaim, request);
        }

        public string EditClaim(Claim claim)
        {
            // ClaimId is taken from claim.Code, and then the shared AddClaimRequest fields are
            // filled by SetClaim.
            var request = new EditClaimRequest { ClaimId = claim.Code };
            request.SetClaim(claim);
            return Get<EditClaimRequest, string>(ServiceFunction.EditClaim, request);
        }

        /// <summary>
        /// Takes the claim code, not an id, as the "id" value.
        /// </summary>
        public bool RemoveClaim(string claimCode) => ById<bool>(ServiceFunction.RemoveClaim, claimCode);

        /// <summary>
        /// Sends every image in imagesData under the claim code and returns the list of Content
        /// strings.
        /// </summary>
        public List<string> UploadClaimAttachment(string claimCode, List<byte[]> imagesData) =>
            Get<UploadClaimAttachmentRequest, List<string>>(ServiceFunction.UploadClaimAttachment, new UploadClaimAttachmentRequest { ClaimCode = claimCode, DataFiles = imagesData });

        /// <summary>
        /// All three renewal reads use GetRenewalsResponse, so the agent avatar and document URLs
        /// are filled.
        /// </summary>
        public List<Renewal> GetAgentRenewals(string agentId) => Send<GetAgentRenewalsRequest, GetRenewalsResponse>(ServiceFunction.GetAgentRenewals, new GetAgentRenewalsRequest { AgentId = agentId }).Content;

        public List<Renewal> GetMyRenewals() => Send<GetMyRenewalsRequest, GetRenewalsResponse>(ServiceFunction.GetMyRenewals, new GetMyRenewalsRequest()).Content;

        public Renewal GetRenewal(string renewalId) => Send<GetRenewalRequest, GetRenewalsResponse>(ServiceFunction.GetRenewal, new GetRenewalRequest { RenewalId = renewalId }).Content?.FirstOrDefault();

        /// <summary>
        /// Accept and decline use separate requests and routes. Each returns the Content flag.
        /// </summary>
        public bool AcceptRenewal(string renewalId) => Get<RenewRenewalRequest, bool>(ServiceFunction.RenewRenewal, new RenewRenewalRequest { RenewalId = renewalId });

        public bool DeclineRenewal(string renewalId) => Get<DeclineRenewalRequest, bool>(ServiceFunction.DeclineRenewal, new DeclineRenewalRequest { RenewalId = renewalId });

        #endregion

        #region Comments and chat

        /// <summary>
        /// The post type and id select the thread. startDate, take and skip page through it.
        /// </summary>
        public List<Comment> GetCommentList(PostType postType, string postId, DateTime startDate, int take, int skip) =>
            Send<GetCommentListRequest, GetCommentListResponse>(ServiceFunction.GetCommentList, new GetCommentListRequest { PostType = postType, PostId = postId, StartDateTime = startDate, Take = take, Skip = skip }).Content;

        public string AddComment(Comment comment) => AddComment(ServiceFunction.AddComment, comment);

        public string AddCommentFiles(Comment comment) => AddComment(ServiceFunction.AddCommentFiles, comment);

        /// <summary>
        /// Shared by both public AddComment variants. The route alone decides which endpoint
        /// receives the same request. The reply's Data string is returned.
        /// </summary>
        private string AddComment(ServiceFunction function, Comment comment)
        {
            var request = new AddCommentRequest();
            request.SetComment(comment);
            return Send<AddCommentRequest, AddCommentResponse>(function, request).Data;
        }

        /// <summary>
        /// A null array sends null Ids. The reply is ignored.
        /// </summary>
        public void DeleteComments(string[] commentIds) => Call(ServiceFunction.DeleteComments, new IdsRequest { Ids = commentIds });

        /// <summary>
        /// Returns the agent's chat messages in the order the reply's Content holds them.
        /// </summary>
        public List<ChatMessage> GetChatMessagesByAgent(DateTime startDate, string agentId, int take, int skip) =>
            Send<GetChatMessagesByAgentRequest, GetChatMessagesByAgentResponse>(ServiceFunction.GetChatMessages, new GetChatMessagesByAgentRequest { StartDate = startDate, AgentId = agentId, Take = take, Skip = skip }).Content;

        public ChatMessage AddChatMessage(string agentId, string content, string fileId, bool isFile) =>
            Get<AddChatMessageRequest, ChatMessage>(ServiceFunction.AddChatMessage, new AddChatMessageRequest { AgentId = agentId, Content = content, FileId = fileId, IsFile = isFile });

        /// <summary>
        /// Makes two calls in order. The image is uploaded under the "Chat" module to get a file
        /// id, and then a message with empty content and isFile true carries that id. If the upload
        /// throws, no message is sent. If it returns null, the message goes with a null file id.
        /// </summary>
        public ChatMessage AddChatFiles(string agentId, byte[] imageData)
        {
            var fileId = Get<UploadFileRequest, string>(ServiceFunction.AddChatFiles, new UploadFileRequest { FileModule = "Chat", DataFiles = new List<byte[]> { imageData } });
            return AddChatMessage(agentId, string.Empty, fileId, true);
        }

        /// <summary>
        /// The agent identity id is sent as "id" and the message ids as the JSON "Ids".
        /// </summary>
        public void DeleteMessages(string agentIdentityId, string[] messageIds) => Call(ServiceFunction.DeleteMessages, new IdsRequest { Id = agentIdentityId, Ids = messageIds });

        /// <summary>
        /// Only the exact, case-sensitive string "Image" picks UploadFileRequest. Any other
        /// fileType uses UploadFileRequest2. Both go to the same route and return the file id from
        /// Content.
        /// </summary>
        public string UploadFile(string fileModule, byte[] imageData, string fileType = "Image")
        {
            var files = new List<byte[]> { imageData };
            return fileType == "Image"
                ? Get<UploadFileRequest, string>(ServiceFunction.UploadFile, new UploadFileRequest { FileModule = fileModule, DataFiles = files })
                : Get<UploadFileRequest2, string>(ServiceFunction.UploadFile, new UploadFileRequest2 { FileModule = fileModule, DataFiles = files });
        }

        #endregion

        #region News and notifications

        /// <summary>
        /// A single item comes through GetNewPromotionsResponse, so ImageUrl is filled the same way
        /// as in the list.
        /// </summary>
        public NewPromotion GetNewPromotionDetails(string newsId) =>
            Send<GetNewPromotionDetailsRequest, GetNewPromotionsResponse>(ServiceFunction.GetNewsPromotionDetails, new GetNewPromotionDetailsRequest { NewsId = newsId }).Content?.FirstOrDefault();

        public List<NewPromotion> GetNewPromotions(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory) =>
            GetNews(ServiceFunction.GetNewsPromotion, startDate, take, skip, newsType, newsCategory);

        public List<NewPromotion> GetNewFavoriteList(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory) =>
            GetNews(ServiceFunction.FavoriteList, startDate, take, skip, newsType, newsCategory);

        /// <summary>
        /// Shared by the news and favourite lists. The enums are cast to int?, so a null filter
        /// stays null and a set one is sent as its number.
        /// </summary>
        private List<NewPromotion> GetNews(ServiceFunction function, DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory) =>
            Send<GetNewPromotionsRequest, GetNewPromotionsResponse>(function, new GetNewPromotionsRequest { StartDate = startDate, Take = take, Skip = skip, NewsType = (int?)newsType, NewsCategory = (int?)newsCategory }).Content;

        /// <summary>
        /// Reuses PageRequest with the agent identity id as "id". Search text stays unset.
        /// </summary>
        public List<NewPromotion> GetPostList(DateTime startDate, int take, int skip, string agentIdentityId) =>
            Send<PageRequest, GetNewPromotionsResponse>(ServiceFunction.GetListPost, new PageRequest { Id = agentIdentityId, StartDate = startDate, Take = take, Skip = skip }).Content;

        public void UpdateViewOfNews(string newsId) => Call(ServiceFunction.UpdateViewOfNews, new IdRequest { Id = newsId });

        /// <summary>
        /// Publish and edit both wrap the post as the "Data" JSON body and return the resulting
        /// NewPromotion from Content.
        /// </summary>
        public NewPromotion NewsPublishPost(NewsPost newsPost) => Get<JsonRequest<NewsPost>, NewPromotion>(ServiceFunction.NewsPublishPost, new JsonRequest<NewsPost> { Data = newsPost });

        public NewPromotion NewsEditPost(NewsPost newsPost) => Get<JsonRequest<NewsPost>, NewPromotion>(ServiceFunction.NewsEditPost, new JsonRequest<NewsPost> { Data = newsPost });

        public bool NewsDeletePost(string postId) => ById<bool>(ServiceFunction.NewsDeletePost, postId);

        /// <summary>
        /// Returns the new comment's Content string.
        /// </summary>
        public string AddNewsPostComment(NewsPostComment comment) => Get<JsonRequest<NewsPostComment>, string>(ServiceFunction.NewsPostAddComment, new JsonRequest<NewsPostComment> { Data = comment });

        /// <summary>
        /// Comments come through GetNewsPostCommentsResponse, so AvatarUrl is filled as thumbnails.
        /// </summary>
        public List<NewsPostCommentDetails> GetNewsPostComments(string newsId, int take, int skip) =>
            Send<PageRequest, GetNewsPostCommentsResponse>(ServiceFunction.NewsPostGetComments, new PageRequest { Id = newsId, Take = take, Skip = skip }).Content;

        /// <summary>
        /// range becomes Take. Skip stays 0, so this always reads from the start.
        /// </summary>
        public List<Notification> GetNotifications(int range) => Get<PageRequest, List<Notification>>(ServiceFunction.GetNotifications, new PageRequest { Take = range });

        /// <summary>
        /// The unread count reads as 0 when Content is unset.
        /// </summary>
        public int UnreadCount() => Get<EmptyRequest, int>(ServiceFunction.UnreadCount, new EmptyRequest());

        /// <summary>
        /// The ids are copied into an array, and a null list sends null Ids.
        /// </summary>
        public bool MarkAsRead(List<string> notificationIds) => Get<IdsRequest, bool>(ServiceFunction.MarkAsRead, new IdsRequest { Ids = notificationIds?.ToArray() });

        public void MarkAsViewed() => Call(ServiceFunction.MarkAsViewed, new EmptyRequest());

        public void DeleteNotifications(string[] notificationIds) => Call(ServiceFunction.DeleteNotification, new IdsRequest { Ids = notificationIds });

        /// <summary>
        /// The postcard id is sent as "id" and its relation id as "relatedId".
        /// </summary>
        public Postcard GetPostCard(string postcardId, string postcardRelationId) => Get<IdPairRequest, Postcard>(ServiceFunction.GetPostcard, new IdPairRequest { Id = postcardId, RelatedId = postcardRelationId });

        public ScheduledEmailDetails GetScheduledEmailDetails(string id, string policyId) =>
            Get<IdPairRequest, ScheduledEmailDetails>(ServiceFunction.GetScheduledEmailDetails, new IdPairRequest { Id = id, RelatedId = policyId });

        #endregion

        #region Documents

        public List<Document> GetDocuments() => Send<EmptyRequest, GetDocumentsResponse>(ServiceFunction.GetDocuments, new EmptyRequest()).Content;

        /// <summary>
        /// A single document goes through GetDocumentsResponse too, so its file URLs are filled
        /// like the list's.
        /// </summary>
        public Document GetDocument(string documentId) => Send<IdRequest, GetDocumentsResponse>(ServiceFunction.GetDocument, new IdRequest { Id = documentId }).Content?.FirstOrDefault();

        /// <summary>
        /// Same request as EditDocument, with an empty DocumentId expected for a new document.
        /// Returns the new document's Content string.
        /// </summary>
        public string AddDocument(Document document, DocumentAttachment attachments)
        {
            var request = new DocumentRequest();
            request.SetDocument(document, attachments);
            return Get<DocumentRequest, string>(ServiceFunction.AddDocument, request);
        }

        /// <summary>
        /// Sent through Call, so nothing from the reply is returned.
        /// </summary>
        public void EditDocument(Document document, DocumentAttachment attachments)
        {
            var request = new DocumentRequest();
            request.SetDocument(document, attachments);
            Call(ServiceFunction.EditDocument, request);
        }

        public bool DeleteDocument(string documentId) => ById<bool>(ServiceFunction.DeleteDocument, documentId);

        #endregion

        #region Needs, coverage and membership

        /// <summary>
        /// Get returns a DTO wrapper whose Data is the model. A missing wrapper gives null.
        /// </summary>
        public FutureNeeds GetFutureNeeds() => Get<EmptyRequest, GetFutureNeedDTO>(ServiceFunction.GetFutureNeeds, new EmptyRequest())?.Data;

        public void UpdateFutureNeeds(FutureNeeds futureNeeds) => Call(ServiceFunction.UpdateFutureNeeds, new JsonRequest<FutureNeeds> { Data = futureNeeds });

        /// <summary>
        /// The one-argument form asks for the user's own card. The two-argument form below uses
        /// another route and adds the agent as "relatedId".
        /// </summary>
        public MembershipCardData GetMembership(string userId) => ById<MembershipCardDTO>(ServiceFunction.GetMembershipCard, userId)?.Data;

        public MembershipCardData GetMembership(string userId, string agentId) =>
            Get<IdPairRequest, MembershipCardDTO>(ServiceFunction.GetMembershipCardAgent, new IdPairRequest { Id = userId, RelatedId = agentId })?.Data;

        /// <summary>
        /// Uses the same DTO as the membership card and returns its Data.
        /// </summary>
        public MembershipCardData CheckMyPlanner(string userId) => ById<MembershipCardDTO>(ServiceFunction.CheckMyPlanner, userId)?.Data;

        /// <summary>
        /// Coverage and need assessment are read from Data on their own response classes.
        /// </summary>
        public IEnumerable<Question> GetCoverage(string userId) => Send<IdRequest, GetCoverageResponse>(ServiceFunction.CoverageGet, new IdRequest { Id = userId }).Data;

        public void UpdateCoverage(IEnumerable<Question> questions) => Call(ServiceFunction.CoverageUpdate, new JsonRequest<IEnumerable<Question>> { Data = questions });

        public IEnumerable<Question> GetNeedAssessment(string userId) => Send<IdRequest, GetNeedAssessmentResponse>(ServiceFunction.NeedAssessmentGet, new IdRequest { Id = userId }).Data;

        /// <summary>
        /// Unlike coverage, the update carries the health figures next to the questions in one
        /// body.
        /// </summary>
        public void UpdateNeedAssessment(IEnumerable<Question> questions, NeedAssessmentHealth health) =>
            Call(ServiceFunction.NeedAssessmentUpdate, new NeedAssessmentRequest { Questions = questions, Health = health });

        /// <summary>
        /// The postal code is sent as the "id" query value.
        /// </summary>
        public AddressInfo GetAddress(string postalCode) => Send<IdRequest, GetAddressFromPostalCodeResponse>(ServiceFunction.GetAddressFromPostalCode, new IdRequest { Id = postalCode }).Data;

        public List<NationalityData> GetNationalityList() => Get<EmptyRequest, NationalityDTO>(ServiceFunction.NationalityList, new EmptyRequest())?.Data;

        /// <summary>
        /// The user id is sent as "id" and the agent ids as the JSON "Ids". A null list sends null
        /// Ids.
        /// </summary>
        public void SendEmailDowloadReport(string userId, List<string> agentId) => Call(ServiceFunction.SendEmailDownloadReport, new IdsRequest { Id = userId, Ids = agentId?.ToArray() });

        /// <summary>
        /// Edit and add send the same JSON body to different routes and return the Content string.
        /// </summary>
        public string UpdateAccompaniment(Accompaniment accompaniment) => Get<JsonRequest<Accompaniment>, string>(ServiceFunction.EditAccompaniment, new JsonRequest<Accompaniment> { Data = accompaniment });

        public string AddAccompaniment(Accompaniment accompaniment) => Get<JsonRequest<Accompaniment>, string>(ServiceFunction.AddAccompaniment, new JsonRequest<Accompaniment> { Data = accompaniment });

        public Accompaniment GetAccompaniment() => Get<EmptyRequest, AccompanimentDTO>(ServiceFunction.GetAccompaniment, new EmptyRequest())?.Data;

        public void DeleteAccompaniment() => Call(ServiceFunction.DeleteAccompaniment, new EmptyRequest());

        #endregion

        #region GrabPay

        /// <summary>
        /// Returns only the URL from the binding DTO. It is null when the DTO or its Data is
        /// missing.
        /// </summary>
        public string BindingGrabPay(string userId) => ById<BindingGrabPayDTO>(ServiceFunction.BindingGrabPay, userId)?.Data?.URL;

        public GrabPayComplete GrabPayComplete(string agentId, string sessionId, string transactionId, string code) =>
            Get<GrabPayCompleteRequest, GrabPayComplete>(ServiceFunction.GrabPayComplete, new GrabPayCompleteRequest { AgentId = agentId, SessionId = sessionId, TransactionId = transactionId, Code = code });

        /// <summary>
        /// True only when Data.Code is exactly 0. A missing DTO or Data makes the lifted comparison
        /// null == 0, which is false.
        /// </summary>
        public bool SaveGrabPayCode(string code) => ById<SaveGrabPayCodeDTO>(ServiceFunction.SaveGrabPayCode, code)?.Data?.Code == 0;

        public GetGrabPayStatusData CheckGrabPayBindingStatus() => Get<EmptyRequest, GetGrabPayStatusDTO>(ServiceFunction.GetGrabPayStatus, new EmptyRequest())?.Data;

        public string GetGrabPayId() => Get<EmptyRequest, GetGrabPayIdDTO>(ServiceFunction.GetGrabPayId, new EmptyRequest())?.Data;

        /// <summary>
        /// Uses the same rule as SaveGrabPayCode: success means Data.Code equals 0.
        /// </summary>
        public bool UnbindingGrabPay(string id) => ById<UnbindGrabPayDTO>(ServiceFunction.UnbindingGrabPay, id)?.Data?.Code == 0;

        public GrabPayBalance GetGrabPayWalletBalance() => Get<EmptyRequest, GetGrabPayBalanceDTO>(ServiceFunction.GetGrabPayWalletBalance, new EmptyRequest())?.Data;

        /// <summary>
        /// totalAmount is passed through as given, not computed from amount and fee. TxId, DeviceId
        /// and the position stay unset.
        /// </summary>
        public GrabPayChargeInfo PayWithGrabPay(string partnerId, int amount, int fee, int totalAmount, string description, string sessionId) =>
            Get<GrabPayChargeRequest, GrabPayChargeDTO>(ServiceFunction.PayWithGrabPay, new GrabPayChargeRequest { PartnerId = partnerId, Amount = amount, Fee = fee, TotalAmount = totalAmount, Description = description, SessionId = sessionId })?.Data;

        /// <summary>
        /// PartnerId comes from agent.AgentId, or null when agent is null. A null location leaves
        /// both coordinates null. deviceID defaults to an empty string. The reply's Content string
        /// is returned.
        /// </summary>
        public string GrabPayChargeInit(string txid, int amount, int fee, int totalAmount, string note, AgentActiveBNPL agent, string deviceID = "", Location location = null) =>
            Get<GrabPayChargeRequest, string>(ServiceFunction.GrabPayChargeInit, new GrabPayChargeRequest { PartnerId = agent?.AgentId, TxId = txid, Amount = amount, Fee = fee, TotalAmount = totalAmount, Description = note, DeviceId = deviceID, Latitude = location?.Latitude, Longitude = location?.Longitude });

        public void SendEmailGrabPay() => Call(ServiceFunction.SendEmailGrabPay, new EmptyRequest());

        #endregion

        #region Clinics

        /// <summary>
        /// Only name and speciality are set, so no position or page goes out. The result is the
        /// DTO's ClinicNames, or null.
        /// </summary>
        public List<ClinicSuggestionDetailData> GetClinicSuggestions(string name, string speciality) =>
            Get<ClinicSearchRequest, ClinicSuggestionsDTO>(ServiceFunction.GetClinicSuggestions, new ClinicSearchRequest { Name = name, Speciality = speciality })?.Data?.ClinicNames;

        /// <summary>
        /// Overload with pageIndex: uses the radius route and sends the page. The overload without
        /// it uses the top-nearby route with PageIndex unset.
        /// </summary>
        public List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string speciality, int pageIndex) =>
            Get<ClinicSearchRequest, ClinicsFilterDTO>(ServiceFunction.GetClinicListByRadius, new ClinicSearchRequest { Latitude = lat, Longitude = lon, Name = name, Speciality = speciality, PageIndex = pageIndex })?.Data?.Clinics;

        public List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string speciality) =>
            Get<ClinicSearchRequest, ClinicsFilterDTO>(ServiceFunction.GetClinicListTopNearby, new ClinicSearchRequest { Latitude = lat, Longitude = lon, Name = name, Speciality = speciality })?.Data?.Clinics;

        /// <summary>
        /// The reply's Content is the whole CheckInResponse, including IsSuccess. It is not a DTO
        /// wrapper.
        /// </summary>
        public CheckInResponse CheckInClinic(string braririoId, float myLocationLat, float myLocationLong, float clinicLocationLat, float clinicLocationLong) =>
            Get<CheckInRequest, CheckInResponse>(ServiceFunction.CheckIn, new CheckInRequest { BraririoId = braririoId, MyLocationLat = myLocationLat, MyLocationLong = myLocationLong, ClinicLocationLat = clinicLocationLat, ClinicLocationLong = clinicLocationLong });

        /// <summary>
        /// The check-in id goes as "id". Gives false when the DTO or its Data is missing.
        /// </summary>
        public bool Checkout(string CheckInId) => ById<CheckoutDTO>(ServiceFunction.Checkout, CheckInId)?.Data ?? false;

        /// <summary>
        /// Clinic types and specialities share ListStringDTO and differ only by route.
        /// </summary>
        public List<string> GetClinicTypes() => Get<EmptyRequest, ListStringDTO>(ServiceFunction.GetClinicType, new EmptyRequest())?.Data;

        public List<string> GetClinicSpecialities() => Get<EmptyRequest, ListStringDTO>(ServiceFunction.GetClinicSpecialities, new EmptyRequest())?.Data;

        /// <summary>
        /// Content is read straight into CheckIn with no DTO wrapper, so it is null when there is
        /// no current check-in.
        /// </summary>
        public CheckIn GetCurrentCheckIn() => Get<EmptyRequest, CheckIn>(ServiceFunction.CurrentCheckIn, new EmptyRequest());

        public List<ClinicLocation> GetClinicLocations() => Get<EmptyRequest, ClinicLocationDTO>(ServiceFunction.GetClinicLocations, new EmptyRequest())?.Data;

        public ClinicInfo GetClinicDetail(string clinicId) => ById<ClinicDetailDTO>(ServiceFunction.ClinicDetail, clinicId)?.Data;

        /// <summary>
        /// Reuses ClinicSearchRequest with only the position set. The reply is ignored.
        /// </summary>
        public void PreCheckIn(double lat, double lon) => Call(ServiceFunction.PreCheckIn, new ClinicSearchRequest { Latitude = lat, Longitude = lon });

        public void SaveRating(string braririoId, int satisfactionScore, int timeScore, string comment) =>
            Call(ServiceFunction.RatingSave, new SaveRatingRequest { BraririoId = braririoId, SatisfactionScore = satisfactionScore, TimeScore = timeScore, Comment = comment });

        #endregion

        #region Tenant, bookings, analytics

        /// <summary>
        /// Returns the tenant information as a raw Content string.
        /// </summary>
        public string GetTenantInfo() => Get<EmptyRequest, string>(ServiceFunction.GetTenantInfo, new EmptyRequest());

        /// <summary>
        /// The tenant key is sent as "id".
        /// </summary>
        public GetTenantConfigsResponse.ConfigData GetTenantConfigs(string tenantKey) => Send<IdRequest, GetTenantConfigsResponse>(ServiceFunction.GetTenantConfigs, new IdRequest { Id = tenantKey }).Content;

        /// <summary>
        /// Returns only ReferralMessage, or null when the DTO or its Data is missing.
        /// </summary>
        public string GetTenantReferralMessage() => Get<EmptyRequest, TenantReferralMessageDTO>(ServiceFunction.GetTenantReferralMessage, new EmptyRequest())?.Data?.ReferralMessage;

        /// <summary>
        /// The agent id is sent as "id" through Page, with no search text and no start date.
        /// </summary>
        public List<Booking> GetBookings(int take, int skip, string agentId) => Page<Booking>(ServiceFunction.GetBookings, agentId, null, null, take, skip);

        public Booking GetBookingDetails(string bookingId) => ById<Booking>(ServiceFunction.MyBooking, bookingId);

        public bool DeleteBooking(string bookingId) => ById<bool>(ServiceFunction.DeleteBooking, bookingId);

        /// <summary>
        /// The booking id and status both go in the query string. Returns the Content flag.
        /// </summary>
        public bool UpdateBookingStatus(string bookingId, BookingStatus status) => Get<BookingStatusRequest, bool>(ServiceFunction.UpdateBookingStatus, new BookingStatusRequest { BookingId = bookingId, Status = status });

        /// <summary>
        /// Wraps the analytics record as the "Data" JSON body and returns the Content flag.
        /// </summary>
        public bool AnalyticsTrack(FeatureAnalytics info) => Get<JsonRequest<FeatureAnalytics>, bool>(ServiceFunction.AnalyticsTrack, new JsonRequest<FeatureAnalytics> { Data = info });

        #endregion
    }
}
