namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// Functions
    /// </summary>
    enum ServiceFunction
    {
        /// <summary>
        /// The loginemail
        /// </summary>
        LoginEmail,
        /// <summary>
        /// The registeremail
        /// </summary>
        RegisterEmail,
        /// <summary>
        /// The getagentquotes
        /// </summary>
        GetAgentQuotes,
        /// <summary>
        /// The getagentbyuser
        /// </summary>
        GetAgentByUser,
        /// <summary>
        /// The getagentpolicies
        /// </summary>
        GetAgentPolicies,
        /// <summary>
        /// The getpolicy
        /// </summary>
        GetPolicy,
        /// <summary>
        /// The getquote
        /// </summary>
        GetQuote,
        /// <summary>
        /// The getmypolicies
        /// </summary>
        GetMyPolicies,
        /// <summary>
        /// The getagentdetails
        /// </summary>
        GetAgentDetails,
        /// <summary>
        /// The getmyprofile
        /// </summary>
        GetMyProfile,
        /// <summary>
        /// The getvehiclelist
        /// </summary>
        GetVehicleList,
        /// <summary>
        /// The getmyquotes
        /// </summary>
        GetMyQuotes,
        /// <summary>
        /// The addvehicle
        /// </summary>
        AddVehicle,
        /// <summary>
        /// The getpropertylist
        /// </summary>
        GetPropertyList,
        /// <summary>
        /// The getdependantlist
        /// </summary>
        GetDependantList,
        /// <summary>
        /// The getproductslist
        /// </summary>
        GetProductsList,
        /// <summary>
        /// The searchagents
        /// </summary>
        SearchAgents,
        /// <summary>
        /// The add dependant
        /// </summary>
        AddDependant,
        /// <summary>
        /// The create property
        /// </summary>
        CreateProperty,
        /// <summary>
        /// The update profile
        /// </summary>
        UpdateProfile,
        /// <summary>
        /// The update vehicle
        /// </summary>
        UpdateVehicle,
        /// <summary>
        /// The update property
        /// </summary>
        UpdateProperty,
        /// <summary>
        /// The update dependant
        /// </summary>
        UpdateDependant,
        /// <summary>
        /// The add customer agent relationship
        /// </summary>
        AddCustomerAgentRelationship,
        /// <summary>
        /// The request quote
        /// </summary>
        RequestQuote,
        /// <summary>
        /// The generate Qas
        /// </summary>
        GenerateQAs,
        /// <summary>
        /// The delete dependant
        /// </summary>
        DeleteDependant,
        /// <summary>
        /// The delete property
        /// </summary>
        DeleteProperty,
        /// <summary>
        /// The delete vehicle
        /// </summary>
        DeleteVehicle,
        /// <summary>
        /// The change password
        /// </summary>
        ChangePassword,
        /// <summary>
        /// The change avatar
        /// </summary>
        ChangeAvatar,
        /// <summary>
        /// The get dashboard beneficiaries
        /// </summary>
        GetDashboardBeneficiaries,
        /// <summary>
        /// The get dashboard porfolio
        /// </summary>
        GetDashboardPorfolio,
        /// <summary>
        /// The facebook login
        /// </summary>
        FacebookLogin,
        /// <summary>
        /// The forgot password
        /// </summary>
        ForgotPassword,
        /// <summary>
        /// The get comment list
        /// </summary>
        GetCommentList,
        /// <summary>
        /// The add comment
        /// </summary>
        AddComment,
        /// <summary>
        /// The quote request
        /// </summary>
        QuoteRequest,
        /// <summary>
        /// The get chat messages
        /// </summary>
        GetChatMessages,
        /// <summary>
        /// The get my claims
        /// </summary>
        GetMyClaims,
        /// <summary>
        /// The get agent claims
        /// </summary>
        GetAgentClaims,
        /// <summary>
        /// The get claim
        /// </summary>
        GetClaim,
        /// <summary>
        /// The get my renewals
        /// </summary>
        GetMyRenewals,
        /// <summary>
        /// The get agent renewals
        /// </summary>
        GetAgentRenewals,
        /// <summary>
        /// The get renewal
        /// </summary>
        GetRenewal,
        /// <summary>
        /// The addChatMessage
        /// </summary>
        AddChatMessage,
        /// <summary>
        /// The addClaim
        /// </summary>
        AddClaim,
        /// <summary>
        /// The uploadClaimAttachment
        /// </summary>
        UploadClaimAttachment,
        /// <summary>
        /// The refer agent
        /// </summary>
        ReferAgent,
        /// <summary>
        /// The decline renewal
        /// </summary>
        DeclineRenewal,
        /// <summary>
        /// The renew renewal
        /// </summary>
        RenewRenewal,
        /// <summary>
        /// The find product category
        /// </summary>
        SearchProductCategory,
        /// <summary>
        /// The get dashboard bap
        /// </summary>
        GetDashboardBAP,
        /// <summary>
        /// The get promo article
        /// </summary>
        GetNewsPromotion,
        /// <summary>
        /// The get list post
        /// </summary>
        GetListPost,
        /// <summary>
        /// The get news promotion article
        /// </summary>
        GetNewsPromotionDetails,
        /// <summary>
        /// The upload file
        /// </summary>
        UploadFile,
        /// <summary>
        /// The get concierge assistance
        /// </summary>
        GetConciergeAssistance,
        /// <summary>
        /// The get concierge assistance details
        /// </summary>
        GetConciergeAssistanceDetails,
        /// <summary>
        /// The concierge and assistance add call me back.
        /// </summary>
        ConciergeAndAssistanceAddCallMeBack,
        /// <summary>
        /// The remove agent.
        /// </summary>
        RemoveAgent,
        /// Add chat files        
        AddChatFiles,
        /// Add comment files
        AddCommentFiles,
        /// Accept Quote
        AcceptQuote,
        /// Get Concierge and assistance comment
        GetMyServicesCommentList,
        /// Add concierge and assistance comment
        AddMyServicesComment,
        /// Get Quote Detail
        GetQuoteRequestDetail,
        /// Remove Claim
        RemoveClaim,
        /// Registration Token
        NotificationToken,
        /// Edit Claim
        EditClaim,
        /// Notification
        GetNotifications,
        /// Mark as read notification
        MarkAsRead,
        /// Unread count
        UnreadCount,
        /// Edit a quote
        EditQuoteRequest,
        /// Request quote information from a valid quote code
        GetPolicyByCode,
        /// Delete Notification Token
        NotificationDeleteToken,
        /// Get Concierge-Assistance by comment Id
        GetConciergeAssistanceByCommentId,
        /// Decline a quote
        DeclineQuote,
        /// Delete a quote
        DeleteQuoteRequest,
        /// Get document list
        GetDocuments,
        /// Add a document
        AddDocument,
        /// Get document details
        GetDocument,
        /// Edit a document
        EditDocument,
        /// Delete document
        DeleteDocument,
        /// Mark as viewed document
        MarkAsViewed,
        /// Get Post Card for Promotions and News
        GetPostcard,
        /// Edit a Policy
        EditPolicy,
        /// Get agent suggestion when adding a policy
        GetAgentSuggestions,
        /// Register phone number
        RegisterPhoneNumber,
        /// Resend Super App sms
        ResendConfirmationCode,
        /// Confirm User Registration Success
        ConfirmUserRegistrationSuccess,
                
        /// Get IM Providers
        GetIMProducts,
        /// Get IM Agent Details
        GetIMAgents,
        /// Get IM Token
        GetIMToken,

        /// Delete Notification
        DeleteNotification,

        /// Delete Messages
        DeleteMessages,

        /// Delete Comments
        DeleteComments,

        /// Future Needs - Get Response
        GetFutureNeeds,

        /// Future Needs - Update Response
        UpdateFutureNeeds,

        /// Delete News promotiona
        DeleteNewsPromotion,

        /// Delete Policy
        DeletePolicy,

        /// Delete Quote
        DeleteQuote,

        /// Delete Renewal
        DeleteRenewal,

        /// Register Username
        RegisterUsername,

        /// Interested For News
        InterestNews,

        /// Get Membership Card
        GetMembershipCard,

        /// Get Membership  Card For Agent
        GetMembershipCardAgent,

        /// Risk profile update
        RiskProfileUpdate,

        /// Risk profile get
        RiskProfileGet,

        /// coverage get
        CoverageGet,

        /// coverage update
        CoverageUpdate,

        /// Need assessment get
        NeedAssessmentGet,

        /// Need assessment update
        NeedAssessmentUpdate,

        /// Check existing user is interested before login
        CheckInterestedCondition,

        /// Get address from postal code
        GetAddressFromPostalCode,

        /// Binding Grabpay
        BindingGrabPay,

        /// Save Grabpay Code
        SaveGrabPayCode,

        /// Get GrabPay Status
        GetGrabPayStatus,

        /// Unbinding Grabpay
        UnbindingGrabPay,
        /// <summary>
        /// These three members read and use the GrabPay wallet, so they assume a binding made
        /// through BindingGrabPay and SaveGrabPayCode is already in place.
        /// </summary>
        GetGrabPayWalletBalance,
        /// <summary>
        /// Gets the GrabPay identifier held for the current user, for use by the payment calls that
        /// follow.
        /// </summary>
        GetGrabPayId,
        /// <summary>
        /// Pays with the bound GrabPay wallet; GrabPayChargeInit and GrabPayComplete further down
        /// are separate members for the charge flow.
        /// </summary>
        PayWithGrabPay,

        /// Check In
        CheckIn,

        /// Get Clinic List nearly
        GetClinicListTopNearby,

        /// Get Clinic List by radius
        GetClinicListByRadius,

        /// Get Clinic Type
        GetClinicType,

        /// Get Clinic Specialities
        GetClinicSpecialities,

        /// Get Current Check In
        CurrentCheckIn,
        /// <summary>
        /// Gets the clinic locations used by the clinic map and list; the nearby and radius
        /// searches above are separate members.
        /// </summary>
        GetClinicLocations,
        /// <summary>
        /// Gets the details of a single clinic.
        /// </summary>
        ClinicDetail,

        /// Checkout GrabPay
        Checkout,

        // Send email of Grabpay
        SendEmailGrabPay,

        /// Search Clinic Suggestions
        GetClinicSuggestions,

        // Pre check in 
        PreCheckIn,

        // Get Property Type
        GetPropertyType,

        /// <summary>
        /// Update views of list news
        /// </summary>
        UpdateViewOfNews,
        /// <summary>
        /// Saves a rating given by the user.
        /// </summary>
        RatingSave,
        /// <summary>
        /// Asks the backend to send a report by email for download.
        /// </summary>
        SendEmailDownloadReport,
        /// <summary>
        /// The four accompaniment members cover add, edit, get and delete of one record type; keep
        /// them together when adding related calls.
        /// </summary>
        AddAccompaniment,
        EditAccompaniment,
        GetAccompaniment,
        DeleteAccompaniment,
        /// <summary>
        /// Gets the list of nationalities used by profile and sign up forms.
        /// </summary>
        NationalityList,
        /// <summary>
        /// Product types and premium types are lookup lists used when adding a policy with
        /// AddPolicy.
        /// </summary>
        GetProductTypes,
        GetPremiumTypes,
        AddPolicy,
        /// <summary>
        /// Checks the state of the user's planner.
        /// </summary>
        CheckMyPlanner,
        // Single Pass
        SingPassLogIn,
        /// <summary>
        /// Searches agents, limited to those active for the BNPL feature, unlike SearchAgents
        /// above.
        /// </summary>
        SearchAgentsActiveBNPL,
        /// <summary>
        /// GrabPayChargeInit starts a charge and GrabPayComplete finishes it, so they are called in
        /// that order.
        /// </summary>
        GrabPayChargeInit,
        GrabPayComplete,
        /// <summary>
        /// Gets the user's list of favourites.
        /// </summary>
        FavoriteList,
        /// <summary>
        /// Pins a news item.
        /// </summary>
        PinNews,
        /// <summary>
        /// Tenant info, configs and referral message are read per tenant; GetTenantReferralMessage
        /// sits after DeleteAccount only by placement.
        /// </summary>
        GetTenantInfo,
        GetTenantConfigs,
        /// <summary>
        /// Deletes the user's account.
        /// </summary>
        DeleteAccount,
        GetTenantReferralMessage,
        /// <summary>
        /// Publish, edit and delete of a news post, followed by adding and listing its comments.
        /// </summary>
        NewsPublishPost,
        NewsEditPost,
        NewsDeletePost,
        NewsPostAddComment,
        NewsPostGetComments,
        /// <summary>
        /// GetBookings lists bookings, MyBooking reads the user's own, and UpdateBookingStatus
        /// changes the state of one.
        /// </summary>
        GetBookings,
        MyBooking,
        UpdateBookingStatus,
        /// <summary>
        /// Gets the details of a scheduled email.
        /// </summary>
        GetScheduledEmailDetails,
        /// <summary>
        /// Sends an analytics tracking event; new members are added after this one.
        /// </summary>
        AnalyticsTrack,
        /// <summary>
        /// SingPass sign-in with the user's own username and password plus the SingPass code.
        /// </summary>
        SingPassLogInWithPassword,
        /// <summary>
        /// Deletes one booking.
        /// </summary>
        DeleteBooking
    }
}
