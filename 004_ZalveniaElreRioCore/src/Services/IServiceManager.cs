using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.Services.Request;
using Zalvenia.ElreRio.Core.Services.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// Contract for every backend call the app makes; each call returns its result directly, and
    /// the documented failures are HttpStatusCodeException.
    /// </summary>
    public interface IServiceManager
    {
        #region MISC
        /// <summary>
        /// Allow user to login
        /// </summary>
        /// <returns>The logged in user</returns>
        /// <exception cref="HttpStatusCodeException">Fail to login</exception> 
        User Login(string username, string password);

        /// <summary>
        /// Post a request to interest a news
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to interest a news</exception> 
        void InterestNews(string newsId);

        /// <summary>
        /// Pin for a news
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to pin</exception> 
        void PinNews(PinNews pinNews);

        /// <summary>
        /// Check whether customer has pin news
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        bool CanInterest(string customerId);

        /// <summary>
        /// Get user risk profile
        /// </summary>
        /// <param name="userId">The id of user needs to get risk profile</param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        IEnumerable<Question> GetRiskProfile(string userId);

        /// <summary>
        /// Register account
        /// </summary>
        /// <param name="username"></param>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <param name="confirmPassword"></param>
        /// <param name="referralCode">Referral code from agent, can be null</param>
        /// <exception cref="HttpStatusCodeException">Wait for validation error message or other server errors</exception>
        void Register(string username, string email, string password, string confirmPassword, string referralCode);

        /// <summary>
        /// Update user risk profile
        /// </summary>
        /// <param name="questions">Http request send to server</param>
        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        void UpdateRiskProfile(IEnumerable<Question> questions);

        /// <summary>
        /// Register new user by phone number
        /// </summary>
        /// <param name="username">Name of user</param>
        /// <param name="phoneNumber">Phone number</param>
        /// <param name="password">Password</param>
        /// <param name="confirmPassword">Confirm Password</param>
        /// <param name="referralCode">Referral code is agent id</param>
        /// <returns></returns>
        PhoneNumberConfirmationInfo RegisterByPhone(string username, string phoneNumber, string password, string confirmPassword, string referralCode);

        #endregion

        #region Agents

        /// <summary>
        /// Get all quote request from customers of the specified agent. Could raise INvalidToken on failed.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get quote request</exception> 
        List<Quote> GetAgentQuotes(string agentId);

        /// <summary>
        /// Get list of agents by user
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get list of agents</exception> 
        List<Agent> GetAgentByUser();

        /// <summary>
        /// Get details of agent
        /// </summary>
        /// <returns>Defail of agent</returns>
        /// <exception cref="HttpStatusCodeException">Fail to get agent details</exception> 
        Agent GetAgentDetails(string agentId);

        /// <summary>
        /// Get agent policies on customer page
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get agent policies</exception> 
        List<Policy> GetAgentPolicies(string agentId);

        /// <summary>
        /// Get policy details by policy id
        /// </summary>
        /// <param name="policyId">The id of policy needs to get details</param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get policy details</exception>
        Policy GetPolicy(string policyId);

        /// <summary>
        /// Get policy by policy code
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException"></exception>
        Policy GetPolicyByCode(string policyCode);

        /// <summary>
        /// Get quotation details by quotation id
        /// </summary>
        /// <param name="quoteId">The id of quotation needs to get details</param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get quote details</exception>
        Quote GetQuote(string quoteId);

        #endregion

        #region Customers

        /// <summary>
        /// Get all policies of customer
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to get list of policies of current user logged</exception> 
        List<Policy> GetMyPolicies();

        /// <summary>
        /// Get User profile
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail for get detail profile of user</exception>
        User GetMyProfile();

        /// <summary>
        /// Get Vehicle List of user
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail for get detail list of user</exception>
        List<Vehicle> GetVehicleList();

        /// <summary>
        /// Add Vehicle to user
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail for get detail list of user</exception>
        string AddVehicle(Vehicle vehicle);

        /// <summary>
        /// Get property list of user
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail for get detail list of user</exception>
        List<Property> GetPropertyList();

        /// <summary>
        /// Get all quote request of customer
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get quote request</exception> 
        List<Quote> GetMyQuotes();

        /// <summary>
        /// Get query big list detail
        /// </summary>
        List<Dependant> GetDependantList();

        /// <summary>
        /// Get beneficiaries detail
        /// </summary>
        List<DashboardBeneficiary> GetDashboardBeneficiaries();

        /// <summary>
        /// Returns the dashboard portfolio for the current user.
        /// </summary>
        List<DashboardPorfolio> GetDashboardPorfolio();

        /// <summary>
        /// Delete quote request
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to delete</exception>
        void DeleteQuote(string quoteId);

        /// <summary>
        /// Deletes the renewal with the given id.
        /// </summary>
        void DeleteRenewal(string renewalId);

        /// <summary>
        /// Looks up a concierge and assistance entry from one of its comment ids.
        /// </summary>
        ConciergeAndAssistance GetConciergeAssistanceByCommentId(string serviceCommentId);

        /// <summary>
        /// Delete the policy
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to delete the policy</exception>
        /// <param name="policyId">The id of policy needs to be deleted</param>
        void DeletePolicy(string policyId);

        /// <summary>
        /// Get all products list
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get products list</exception> 
        List<ProductCategory> GetProductsList();


        /// <summary>
        /// Get concierge and assistance list
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to get concierge and assistance list</exception> 
        List<ConciergeAndAssistance> GetConciergeAndAssistanceList();

        /// <summary>
        /// Paged search where take is the page size and skip the count skipped; for example take
        /// 20, skip 40 returns the third page.
        /// </summary>
        List<Agent> SearchAgents(string searchText, int take, int skip);

        /// <summary>
        /// Same paging as SearchAgents; results are AgentActiveBNPL entries.
        /// </summary>
        List<AgentActiveBNPL> SearchAgentsActiveBNPL(string searchText, int take, int skip);

        /// <summary>
        /// Returns suggestion strings with the same take and skip paging.
        /// </summary>
        List<String> GetAgentSuggestions(string searchText, int take, int skip);

        /// <summary>
        /// Returns a string result for the added dependant.
        /// </summary>
        string AddDependant(Dependant dependant);
        /// <summary>
        /// Delete new promotion
        /// </summary>
        /// <param name="newPromotionId"></param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to new promotion</exception> 
        void DeleteNewPromotion(string newPromotionId);

        /// <summary>
        /// Returns a string result for the created property.
        /// </summary>
        string CreateProperty(Property property);
        /// <summary>
        /// Returns a string result for the profile update.
        /// </summary>
        string UpdateProfile(User user);

        /// <summary>
        /// Returns a string result for the vehicle update.
        /// </summary>
        string UpdateVehicle(Vehicle vehicle);

        /// <summary>
        /// Returns a string result for the property update.
        /// </summary>
        string UpdateProperty(Property property);

        /// <summary>
        /// Returns a string result for the dependant update.
        /// </summary>
        string UpdateDependant(Dependant dependant);

        /// <summary>
        /// Deletes the dependant with the given id.
        /// </summary>
        void DeleteDependant(string dependantId);

        /// <summary>
        /// Deletes the property with the given id.
        /// </summary>
        void DeleteProperty(string propertyId);

        /// <summary>
        /// Deletes the vehicle with the given id.
        /// </summary>
        void DeleteVehicle(string vehicleId);

        #endregion




        /// <summary>
        /// Client from person insure to add an agent as his own agent using a refererral number from that agent.
        /// </summary>
        /// <param name="agentrefNumber">Agent Referral number</param>
        /// <param name="addType">Which method is use to add the agent.</param>
        /// <returns>True if successful.</returns>
        /// <exception cref="HttpStatusCodeException">Fail to refer agent.</exception> 
        bool AddAgentRelationship(string agentrefNumber, int addType = 2, string partnerRefNumber = "");

        /// <summary>
        /// Create quote
        /// </summary>
        /// <param name="agentIds">The agent ids</param>
        /// <param name="questionAndAnswers">Questions and Answers</param>
        /// <param name="note">Note</param>
        /// <returns>True if successful</returns>
        /// <exception cref="HttpStatusCodeException">Fail to create quote request</exception>
        bool CreateQuoteRequest(List<string> agentIds, string productId, string productName, List<QA> questionAndAnswers, string note);

        /// <summary>
        /// Returns the question list for the given product.
        /// </summary>
        List<QA> GenerateQAs(string productId);

        /// <summary>
        /// Clears the stored token; later calls run without it.
        /// </summary>
        void ClearToken();

        #region User

        /// <summary>
        /// Change a user account password
        /// </summary>
        /// <param name="oldPass">Old password</param>
        /// <param name="newPassword">New password</param>
        /// <exception cref="HttpStatusCodeException">Fail to change password</exception>
        void ChangePassword(string oldPass, string newPassword);

        /// <summary>
        /// ForgotPassword when customer dont remember password
        /// </summary>
        /// <param name="email">email</param>
        /// <exception cref="HttpStatusCodeException">Fail to change password</exception>
        string ForgotPassword(string email);

        /// <summary>
        /// Change avatar image for user logged account
        /// </summary>
        /// <param name="data"></param>
        void ChangeAvatar(byte[] data);

        /// <summary>
        /// Login with facebook token
        /// </summary>
        /// <param name="token">Token</param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to login</exception>
        User FacebookLogin(string token);

        /// <summary>
        /// Login with SingPass token
        /// </summary>
        /// <param name="code">Token</param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to login</exception>
        User SingPassLogin(string code, string state);

        /// <summary>
        /// Overload taking username, password and code instead of code and state.
        /// </summary>
        User SingPassLogin(string username, string password, string code);

        #endregion

        #region Comments

        /// <summary>
        /// Get all comments of Policy, Quote, Renewal. 
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to load comments.</exception>
        /// <returns></returns>
        List<Comment> GetCommentList(PostType postType, string postId, DateTime startDate, int take, int skip);

        /// <summary>
        /// Add comment to a claim, quote, renewal, policy
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to add comment.</exception> 
        string AddComment(Comment comment);

        #endregion

        #region Quotes (Quotation)

        /// <summary>
        /// Get quote request list
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to load quote request list.</exception> 
        List<Quote> GetQuoteRequestList();

        #endregion

        #region Chat

        /// <summary>
        /// Get all chat
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to load all chat.</exception> 
        List<ChatMessage> GetChatMessagesByAgent(DateTime startDate, string agentId, int take, int skip);

        #endregion

        #region Claims

        /// <summary>
        /// Get claim list
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to load claim list.</exception> 
        List<Claim> GetAgentClaims(string agentId);

        /// <summary>
        /// Get claim list
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to load claim list.</exception> 
        List<Claim> GetMyClaims();

        /// <summary>
        /// Get claim detail
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to load claim detail.</exception> 
        Claim GetClaim(string claimId);


        /// <summary>
        /// Fetches one concierge and assistance entry by its own id.
        /// </summary>
        ConciergeAndAssistance GetConciergeAssistance(string id);

        /// <summary>
        /// Sends a call-back request for the given entry and returns a string result.
        /// </summary>
        string CallMeBack(string conciergeAndAssistanceId);

        #endregion

        #region Renewals

        /// <summary>
        /// Get renewal list
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail to load quote list.</exception> 
        List<Renewal> GetAgentRenewals(string agentId);

        /// <summary>
        /// Get my own renewals
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to load renewal list.</exception> 
        List<Renewal> GetMyRenewals();

        /// <summary>
        /// Get renewal detail
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail to load renewal detail.</exception> 
        Renewal GetRenewal(string renewalId);

        #endregion

        /// <summary>
        /// Send a message to an agent.
        /// </summary>
        /// <param name="agentId">The id of the agent.</param>
        /// <param name="content"> The content of the message.</param>
        /// <exception cref="HttpStatusCodeException">Fail to send message.</exception> 
        ChatMessage AddChatMessage(string agentId, string content, string fileId, bool isFile);

        /// <summary>
        /// Add a claim
        /// </summary>
        /// <param name="claim">The claim to add.</param>
        string AddClaim(Claim claim);

        /// <summary>
        /// Uploads each byte array as an attachment of the claim and returns a list of strings.
        /// </summary>
        List<string> UploadClaimAttachment(string claimCode, List<byte[]> imagesData);

        /// <summary>
        /// Refer an agent
        /// </summary>
        /// <param name="agent">Agent information return after refer, can't use to pass information</param>
        /// <returns>Url append to success modal</returns>
        string ReferAgent(Agent agent);

        /// <summary>
        /// Get news details
        /// </summary>
        /// <returns>News Detail</returns>
        /// <exception cref="HttpStatusCodeException">Fail to get news details</exception> 
        NewPromotion GetNewPromotionDetails(string newsId);

        /// <summary>
        /// Search Product Category with name
        /// </summary>
        /// <param name="productName">ProductName</param>
        /// <returns>ProductCategory list</returns>
        /// <exception cref="HttpStatusCodeException">Fail to Search Products</exception> 
        List<ProductCategory> SearchProductCategory(string productName, int size);

        /// <summary>
        /// Get Dashboard beneficiaries list, account and policies
        /// </summary>
        /// <returns>DashboardBeneficiary list</returns>
        /// <exception cref="HttpStatusCodeException">Fail to Get DashboardBeneficiary</exception> 
        List<DashboardBeneficiary> GetDashboardBAP();

        /// <summary>
        ///  Get News and Promotion
        /// </summary>
        /// <returns>NewPromotion list</returns>
        /// <exception cref="HttpStatusCodeException">Fail to Get NewPromotion</exception> 
        List<NewPromotion> GetNewPromotions(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory);

        /// <summary>
        ///  Get News and Promotion
        /// </summary>
        /// <returns>NewPromotion list</returns>
        /// <exception cref="HttpStatusCodeException">Fail to Get NewPromotion</exception> 
        List<NewPromotion> GetNewFavoriteList(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory);
        /// <summary>
        /// Paged like the other lists: startDate with take and skip.
        /// </summary>
        List<NewPromotion> GetPostList(DateTime startDate, int take, int skip, string agentIdentityId);
        /// <summary>
        /// Range limits which notifications are returned.
        /// </summary>
        List<Notification> GetNotifications(int range);
        /// <summary>
        /// Returns the unread notification count.
        /// </summary>
        int UnreadCount();
        /// <summary>
        /// Returns whether the given notifications were marked read.
        /// </summary>
        bool MarkAsRead(List<string> notificationIds);
        /// <summary>
        /// Takes no ids, so it applies without a per-item selection.
        /// </summary>
        void MarkAsViewed();
        /// <summary>
        /// fileType defaults to Image when omitted.
        /// </summary>
        string UploadFile(string fileModule, byte[] imageData, string fileType = "Image");
        /// <summary>
        /// Returns whether the agent with this referral number was removed.
        /// </summary>
        bool RemoveAgent(string refNumber);
        /// <summary>
        /// Returns whether accepting the quote succeeded.
        /// </summary>
        bool AcceptQuote(string quoteId);
        /// <summary>
        /// Returns whether declining the quote succeeded.
        /// </summary>
        bool DeclineQuote(string quoteId);
        /// <summary>
        /// Send a message with images to an agent.
        /// </summary>
        /// <param name="agentId">The id of the agent.</param>
        /// <param name="imageData"> The image data of the message.</param>
        /// <exception cref="HttpStatusCodeException">Fail to send message.</exception> 
        ChatMessage AddChatFiles(string agentId, byte[] imageData);

        /// <summary>
        /// Add a comment with images
        /// </summary>
        /// <param name="comment">The comment to add.</param>
        /// <exception cref="HttpStatusCodeException">Fail to send message.</exception> 
        string AddCommentFiles(Comment comment);

        #region Chat concierge and Services
        /// <summary>
        /// Paged comments for one service entry, using startDate, take and skip.
        /// </summary>
        List<Comment> GetMyServicesCommentList(string conciergeAndAssistanceId, DateTime startDate, int take, int skip);

        /// <summary>
        /// Returns a string result for the added service comment.
        /// </summary>
        string AddMyServicesComment(Comment comment);
        #endregion

        /// <summary>
        /// Get Quote Request Detail
        /// </summary>
        /// <param name="quoteRequestId">Id of quote request</param>
        /// <returns>QuoteRequest object</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        QuoteRequest GetQuoteRequestDetail(string quoteRequestId);

        /// <summary>
        /// Takes the claim code, not the claim id.
        /// </summary>
        bool RemoveClaim(string claimCode);

        /// <summary>
        /// Sends both the old and the new device token with the platform type.
        /// </summary>
        bool NotificationToken(string oldToken, string deviceToken, Definition.Enums.DeviceType deviceType);

        /// <summary>
        /// Returns a string result for the edited claim.
        /// </summary>
        string EditClaim(Claim claim);

        /// <exception cref="HttpStatusCodeException">Fail to edit quote request list.</exception>
        bool EditQuoteRequest(IEnumerable<QA> questions, IEnumerable<string> agentIds, string note, string quoteRequestId);

        /// <summary>
        /// Removes the registration for this device token.
        /// </summary>
        bool NotificationDeleteToken(string deviceToken);

        /// <summary>
        /// Returns whether accepting the renewal succeeded.
        /// </summary>
        bool AcceptRenewal(string renewalId);

        /// <summary>
        /// Returns whether declining the renewal succeeded.
        /// </summary>
        bool DeclineRenewal(string renewalId);

        /// <summary>
        /// Returns whether the quote request was deleted.
        /// </summary>
        bool DeleteQuoteRequest(string quoteRequestId);

        #region Documents
        /// <summary>
        /// Returns all documents of the current user.
        /// </summary>
        List<Document> GetDocuments();

        /// <summary>
        /// Returns one document by its id.
        /// </summary>
        Document GetDocument(string documentId);

        /// <summary>
        /// Sends the document with its attachments and returns a string result.
        /// </summary>
        string AddDocument(Document document, DocumentAttachment attachments);

        /// <summary>
        /// Returns whether the document was deleted.
        /// </summary>
        bool DeleteDocument(string documentId);

        /// <summary>
        /// Sends the edited document together with its attachments.
        /// </summary>
        void EditDocument(Document document, DocumentAttachment attachments);

        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        Postcard GetPostCard(string postcardId, string postcardRelationId);
        /// <summary>
        /// Needs both the entry id and the policy id.
        /// </summary>
        ScheduledEmailDetails GetScheduledEmailDetails(string id, string policyId);

        #endregion

        /// <summary>
        /// Send already edited policy to server
        /// </summary>
        /// <param name="record">Policy edition record</param>
        /// <exception cref="HttpStatusCodeException">Fail to update policy.</exception>
        void UpdatePolicy(PolicyEditationRecord record);

        #region Registration

        /// <summary>
        /// Resend confirmation code to user from email or phone number
        /// </summary>
        /// <param name="userId">Id of user</param>
        /// <returns>The email confirmation code if email confirmation, phone number if phone number confirmation</returns>
        /// <exception cref="HttpStatusCodeException">Fail.</exception> 
        string ResendConfirmationCode(string userId);

        /// <summary>
        /// Confirm user registration successfull, not expecting response data
        /// </summary>
        /// <param name="userId">Id of user</param>
        /// <exception cref="HttpStatusCodeException">Fail.</exception> 
        void ConfirmUserRegistrationSuccess(string userId);

        #endregion

        /// <summary>
        ///  Quick Buy
        /// </summary>
        /// <returns>Agent list</returns>
        /// <exception cref="HttpStatusCodeException">Fail to Get Agent</exception> 
        IEnumerable<Agent> GetQuickBuyAgents();

        /// <summary>
        /// Get products categories for insurance marketplace
        /// </summary>
        /// <returns>List of product categories</returns>
        /// <exception cref="HttpStatusCodeException">Fail to get product categories</exception> 
        IEnumerable<ProductCategory> GetInsuranceMarketProductCategories();

        /// <summary>
        /// Get token to connect to insurance marketplace
        /// </summary>
        /// <returns>Token</returns>
        /// <exception cref="HttpStatusCodeException">Fail to get token</exception> 
        string GetInsuranceMarketToken(string agentId, string productCategoryId);

        /// <summary>
        /// Deletes every notification whose id is in the array.
        /// </summary>
        void DeleteNotifications(string[] notificationIds);

        /// <summary>
        /// Delete some messages in a chat.
        /// </summary>
        /// <param name="agentIdentityId">The Identity Id of an agent with whom the messages are messaged.</param>
        /// <param name="messageIds">Enumerable Ids of messages you want to delete.</param>
        /// <exception cref="HttpStatusCodeException">Fail to delete messages.</exception>
        void DeleteMessages(string agentIdentityId, string[] messageIds);

        /// <summary>
        /// Delete some comments
        /// </summary>
        /// <param name="commentIds">Ids of comments you want to delete</param>
        /// <exception cref="HttpStatusCodeException">Fail to delete comments.</exception>
        void DeleteComments(string[] commentIds);

        /// <summary>
        /// Get the lastest user FutureNeeds
        /// </summary>
        /// <returns>FutureNeeds if found, null if happen</returns>
        /// <exception cref="HttpStatusCodeException">Fail to get FutureNeeds</exception>
        FutureNeeds GetFutureNeeds();

        /// <summary>
        /// Update user FutureNeeds
        /// </summary>
        /// <param name="futureNeeds">Entity for uppdating</param>
        /// <exception cref="HttpStatusCodeException">Fail to update FutureNeeds</exception>
        void UpdateFutureNeeds(FutureNeeds futureNeeds);

        /// <summary>
        /// Get membership of specified user
        /// </summary>
        /// <param name="userId">Targeted user</param>
        /// <returns>A data structure containing all information</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        MembershipCardData GetMembership(string userId);
        /// <summary>
        /// Get membership of specified user, with specified agent.
        /// </summary>
        /// <param name="userId">Targeted user</param>
        /// <param name="agentId">Targeted agent</param>
        /// <returns>A data structure containing all information</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        MembershipCardData GetMembership(string userId, string agentId);
        /// <summary>
        /// Check if user is missing data in order to form a membership-card, a.k.a my-planner-check.
        /// </summary>
        /// <param name="userId">Id of user to check</param>
        /// <returns>Indicate what field(s) is/are missing</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        MembershipCardData CheckMyPlanner(string userId);

        #region Future Coverage needs
        /// <summary>
        /// Get future coverage needs
        /// </summary>
        /// <param name="userId">Targeted user</param>
        /// <returns>List of question/answers pair</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        IEnumerable<Question> GetCoverage(string userId);

        /// <summary>
        /// Update future coverage needs
        /// </summary>
        /// <param name="questions">List of question/answers pair</param>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        void UpdateCoverage(IEnumerable<Question> questions);
        #endregion

        #region Need assessment Health
        /// <summary>
        /// Get need assessment health
        /// </summary>
        /// <param name="userId">Targeted user</param>
        /// <returns>List of question/answers pair</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        IEnumerable<Question> GetNeedAssessment(string userId);

        /// <summary>
        /// Update need assessment health
        /// </summary>
        /// <param name="questions">List of question/answers pair</param>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        void UpdateNeedAssessment(IEnumerable<Question> questions, NeedAssessmentHealth health);
        #endregion

        #region Some kind of address
        /// <summary>
        /// Looks up an address from a postal code.
        /// </summary>
        AddressInfo GetAddress(string postalCode);
        #endregion

        #region Grab Pay
        /// <summary>
        /// Make a Grab Pay binding
        /// </summary>
        /// <returns>Redirect Url hold in token claim, sessionId</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        string BindingGrabPay(string userId);

        /// <summary>
        /// Generate an access token
        /// </summary>
        /// <param name="agentId"></param>
        /// <param name="sessionId"></param>
        /// <param name="transactionId"></param>
        /// <param name="code"></param>
        /// <returns>AccessTokenData</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        GrabPayComplete GrabPayComplete(string agentId, string sessionId, string transactionId, string code);

        /// <summary>
        /// Save grab pay code to server
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        bool SaveGrabPayCode(string code);

        /// <summary>
        /// check if Customer already Grab Pay Binding
        /// </summary>
        /// <returns>bool IsSucess true or false</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        GetGrabPayStatusData CheckGrabPayBindingStatus();

        /// <summary>
        /// Get Customer has Grab Pay Id
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        string GetGrabPayId();

        /// <summary>
        /// Remove Grab Pay Id
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        bool UnbindingGrabPay(string id);

        /// <summary>
        /// Get wallet information
        /// </summary>
        /// <returns>Wallet information</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        GrabPayBalance GetGrabPayWalletBalance();

        /// <summary>
        /// Charge a customer's Grab Pay wallet
        /// </summary>
        /// <param name="partnerId">Agent which charges the customer</param>
        /// <param name="amount">The amount of charge plus service fee}</param>
        /// <param name="fee">The service fee</param>
        /// <param name="description">Describe a product</param>
        /// <param name="sessionId">Session Id</param>
        /// <returns>Payment result with non-definitive status, please rely on nofification to issue order with definitive status</returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        GrabPayChargeInfo PayWithGrabPay(string partnerId, int amount, int fee, int totalAmount, string description, string sessionId);
        #endregion 

        #region HealthCare
        /// <summary>
        /// deviceID defaults to an empty string and location to null when not supplied.
        /// </summary>
        string GrabPayChargeInit(string txid, int amount, int fee, int totalAmount, string note, AgentActiveBNPL agent, string deviceID = "", Location location = null);
        /// <summary>
        /// Suggestions are filtered by name and speciality.
        /// </summary>
        List<ClinicSuggestionDetailData> GetClinicSuggestions(string name, string speciality);
        /// <summary>
        /// Paged overload; pageIndex selects the result page.
        /// </summary>
        List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string speciality, int pageIndex);
        /// <summary>
        /// Overload without a page index.
        /// </summary>
        List<ClinicInfo> GetClinicsByLocation(double lat, double lon, string name, string speciality);
        /// <summary>
        /// Sends the user's position and the clinic's position together with the clinic id.
        /// </summary>
        CheckInResponse CheckInClinic(string braririoId, float myLocationLat, float myLocationLong, float clinicLocationLat, float clinicLocationLong);
        /// <summary>
        /// Ends the check-in with the given id and reports success.
        /// </summary>
        bool Checkout(string CheckInId);
        /// <summary>
        /// Returns the clinic types as strings.
        /// </summary>
        List<string> GetClinicTypes();
        /// <summary>
        /// Returns the clinic specialities as strings.
        /// </summary>
        List<string> GetClinicSpecialities();
        /// <summary>
        /// Get the current active checkIn
        /// </summary>
        /// <returns></returns>
        /// <exception cref="HttpStatusCodeException">Fail</exception> 
        CheckIn GetCurrentCheckIn();

        /// <summary>
        /// Returns all clinic locations.
        /// </summary>
        List<ClinicLocation> GetClinicLocations();
        /// <summary>
        /// Returns details for a single clinic.
        /// </summary>
        ClinicInfo GetClinicDetail(string clinicId);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void SendEmailGrabPay();
        /// <summary>
        /// Sends the current coordinates ahead of a check-in.
        /// </summary>
        void PreCheckIn(double lat, double lon);
        #endregion

        /// <summary>
        /// Property types come back as strings, unlike the PropertyType enum.
        /// </summary>
        List<string> GetPropertyTypeList();

        /// <summary>
        /// Update view of news
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        void UpdateViewOfNews(string newsId);

        /// <summary>
        /// Records both scores and a comment for the given id.
        /// </summary>
        void SaveRating(string braririoId, int satisfactionScore, int timeScore, string comment);
        /// <summary>
        /// Takes one user id and a list of agent ids.
        /// </summary>
        void SendEmailDowloadReport(string userId, List<string> agentId);

        /// <summary>
        /// Returns a string result for the update.
        /// </summary>
        string UpdateAccompaniment(Accompaniment accompaniment);

        /// <summary>
        /// Returns a string result for the add.
        /// </summary>
        string AddAccompaniment(Accompaniment accompaniment);

        /// <summary>
        /// Takes no id, so it returns the current user's accompaniment.
        /// </summary>
        Accompaniment GetAccompaniment();

        /// <summary>
        /// Takes no id, so it deletes the current user's accompaniment.
        /// </summary>
        void DeleteAccompaniment();

        /// <summary>
        /// Returns the nationality list.
        /// </summary>
        List<NationalityData> GetNationalityList();

        /// <summary>
        /// Returns product types in the given category.
        /// </summary>
        List<ProductType> GetProductTypes(string categoryId);

        /// <summary>
        /// Premium types come back as the PremiumType enum.
        /// </summary>
        List<Definition.Enums.PremiumType> GetPremiumTypes();

        /// <summary>
        /// Agent ids and attachment ids are passed as string arrays.
        /// </summary>
        bool AddPolicy(Policy policy, string[] agents, string[] attachments);

        /// <summary>
        /// Returns tenant information as a string.
        /// </summary>
        string GetTenantInfo();

        /// <summary>
        /// Returns the config data for the given tenant key.
        /// </summary>
        Response.GetTenantConfigsResponse.ConfigData GetTenantConfigs(string tenantKey);

        /// <summary>
        /// Takes no arguments and applies to the current account.
        /// </summary>
        void DeleteAccount();

        /// <summary>
        /// Returns the tenant's referral message text.
        /// </summary>
        string GetTenantReferralMessage();

        /// <summary>
        /// Returns the published post as a NewPromotion.
        /// </summary>
        NewPromotion NewsPublishPost(NewsPost newsPost);
        /// <summary>
        /// Returns the edited post as a NewPromotion.
        /// </summary>
        NewPromotion NewsEditPost(NewsPost newsPost);
        /// <summary>
        /// Returns whether the post was deleted.
        /// </summary>
        bool NewsDeletePost(string postId);
        /// <summary>
        /// Returns a string result for the added comment.
        /// </summary>
        string AddNewsPostComment(NewsPostComment comment);
        /// <summary>
        /// Paged with take and skip only; there is no start date.
        /// </summary>
        List<NewsPostCommentDetails> GetNewsPostComments(string newsId, int take, int skip);

        /// <summary>
        /// Get Booking appointment list
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        List<Booking> GetBookings(int take, int skip, string agentId);

        /// <summary>
        /// Get booking details
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        Booking GetBookingDetails(string bookingId);

        /// <summary>
        /// Delete a booking
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        bool DeleteBooking(string bookingId);

        /// <summary>
        /// Update booking status
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        bool UpdateBookingStatus(string bookingId, BookingStatus status);

        /// <summary>
        /// Track user features to analyze
        /// </summary>
        /// <exception cref="HttpStatusCodeException">Fail</exception>
        bool AnalyticsTrack(FeatureAnalytics info);
    }
}
