/*
 * Holds app-wide constants: layout sizes, radii and colours, accepted file extensions, string keys
 * for messages, navigation, data loading and stored settings, sign-in provider names, error
 * strings, membership section keys and an email pattern. The class has only const and static
 * readonly members, so nothing needs an instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.Definition
{
	public class Constant
	{
		#region Screen size

		// IP5 Size
		public const int SCREEN_WIDTH = 320;
		public const int SCREEN_HEIGHT = 480;

		// IP5 Size
		public const int CONTENT_WIDTH = 320;
		public const int CONTENT_HEIGHT = 480;



		/// <summary>
		/// Used as a length in characters for agent reference numbers.
		/// </summary>
		public const int AGENT_REF_NUMBER_LENGTH = 7;

		public const int IMAGE_SIZE = 1024;

		public const float CORNER_RADIUS = 5.0f;

		public const float ROUND_CORNER_RADIUS = 2.0f;


		public const float SUB_TAB_HEIGHT = 107.0f;

		public const float BIG_HEADER_HEIGHT = 508.0f;

		public const float SEARCH_HEADER_HEIGHT = 384.0f;
		// Design on IP6 ( based width )
		public const float SCREEN_WIDTH_IP6 = 750.0f;

		public const float SCREEN_HEIGHT_IP6 = 1334.0f;


		// List view height
		public const float ROW_LIST_HEIGHT = 152f;

		public const float ROW_MORE_HEIGHT = 113f;

		// Base on height
		public const float ROW_PADDING = 8f;

		public const float TAB_HEIGHT = 116f;

		/// <summary>
		/// Negative, so it shifts by two units in the opposite direction from the other positive
		/// offsets.
		/// </summary>
		public const float TAB_DIVIDER_OFFSET = -2;

        public const float TAB_HEADER_MARGIN = 15;

		public const int MESSAGE_MAX = 15;

		public const int MESSAGE_CONSTENT_OFFSET_TOP = 160;

		public const float ANDROID_BORDER_IMAGE = 5f;

		public const float BORDER_IMAGE_AVATAR = 35f;

		public const float ANDROID_BORDER_IMAGE_AVATAR = 25f;

		/// <summary>
		/// Colour strings use the six-digit hex form with a leading '#'.
		/// </summary>
		public const string BORDER_HEX_COLOR = "#e5e5e5";

		public const string BORDER_IMAGE_HEX_COLOR = "#ffffff";

		/// <summary>
		/// Entries are upper case with a leading dot. List.Contains compares strings
		/// case-sensitively, so an extension must be upper-cased, dot included, before checking.
		/// ".jpeg" is not in the list, only ".JPG" and ".JPE".
		/// </summary>
		public static readonly List<string> ImageExtension = new List<string> {
			".JPG", ".JPE", ".BMP", ".GIF", ".PNG"
		};

		/// <summary>
		/// Same format as ImageExtension: upper case with a leading dot.
		/// </summary>
		public static readonly List<string> FileExtension = new List<string> {
			".DOC", ".PDF"
		};

		#endregion

		/// <summary>
		/// These message and navigation keys are compared as strings, so a sender and a receiver
		/// match only while both use the same value.
		/// </summary>
		public const string PROFILE_EDIT_ACTION_DONE = "profile_edit_done";

		public const string PROFILE_DETAIL_UPDATE = "profile_detail_update";


		public const string SUB_TAB_CHANGE = "sub_tab_change";

		public const string VEHICLE_EDIT_ACTION_DONE = "vehicle_edit_done";

		public const string VEHICLE_DETAIL_UPDATE = "vehicle_detail_update";

		public const string PROPERTY_EDIT_ACTION_DONE = "property_edit_done";

		public const string PROPERTY_DETAIL_UPDATE = "property_detail_update";

		public const string PROPERTY_ADD_ACTION_DONE = "property_add_done";

		public const string VEHICLE_ADD_ACTION_DONE = "vehicle_add_done";

		public const string DEPENDANT_ADD_ACTION_DONE = "dependant_add_done";

		public const string DEPENDANT_EDIT_ACTION_DONE = "dependant_edit_done";

		public const string DEPENDANT_DETAIL_UPDATE = "dependant_detail_update";


		// Claims
		public const string CLAIM_CREATE_ACTION_DONE = "claim_create_done";

		public const string CLAIM_EDIT_ACTION_DONE = "claim_edit_done";
		public const string CLAIM_EDIT_COMPLETE = "claim_edit_complete";

		public const string REFER_AGENT_ACTION_DONE = "refer_agent_done";


		// Navigate to other's view from a view
		public const string NAVIGATE_TO_QUOTE_DETAIL = "navigate_to_quote_detail";

		// Navigate to other's view from push notification
		public const string NAVIGATE_TO_AGENT_LIST = "navigate_to_agent_list";

		public const string NAVIGATE_TO_MY_POLICIES_LIST = "navigate_to_mypolicies_list";

		public const string NAVIGATE_TO_MY_QUOTE_LIST = "navigate_to_myquote_list";

		public const string INSURANCE = "Insurance";

		// Load data from asynctask from another view
		public const string LOAD_DATA_QUOTE_DETAIL = "load_data_quote_detail";

		public const string LOAD_DATA_POLICY_DETAIL = "load_data_policy_detail";


		/// <summary>
		/// Unlike the other keys, these two values are PascalCase names rather than snake_case
		/// strings.
		/// </summary>
		public const string SIGNALR_NEW_MESSAGE_RECEIVED = "CustomerNewMessageReceived";
		public const string SIGNALR_CUSTOMER_SEND_MESSAGE = "CustomerSendMessage";


		public const string PRODUCT_MOTOR_SUBMIT = "product_motor_submit";

		public const string PRODUCT_HOME_SUBMIT = "product_home_submit";

		public const string PRODUCT_HEALTH_SUBMIT = "product_health_submit";

		public const string PRODUCT_LIFE_SUBMIT = "product_life_submit";

		public const string PRODUCT_OTHER_SUBMIT = "product_other_submit";

		public const string PRODUCT_PA_SUBMIT = "product_pa_submit";

		public const string PRODUCT_TRAVEL_SUBMIT = "product_travel_submit";

		public const string REMOVE_CLAIM_COMPLETE = "remove_claim_complete";

		// Request quote questions
		public const string REQUEST_QUOTE_VEHICLE_QUESTION = "Vehicle Detail";
		public const string REQUEST_QUOTE_BENEFICIARIES_QUESTION = "Beneficiary";
		public const string REQUEST_QUOTE_WHO_TRAVEL_QUESTION = "Beneficiary who's Travelling";
		public const string REQUEST_QUOTE_WHO_NOT_TRAVEL_QUESTION = "Beneficiary who'sNotTravelling";
		public const string REQUEST_QUOTE_PROPERTIES_QUESTION = "Property";

		/// <summary>
		/// A .NET custom format of two-digit day, two-digit month and four-digit year joined by
		/// hyphens; capital MM means month, while lower-case mm would mean minutes.
		/// </summary>
		public const string DATE_FORMAT_MESSAGE = "dd-MM-yyyy";


		public const string NOTIFICATION_NAVIGATE_TO_QUOTE_DETAIL = "notification_navigate_to_quote_detail";
		
		#region Settings

		/// <summary>
		/// The values in this region are the same as the constant names, which keeps stored setting
		/// keys readable.
		/// </summary>
		public const string MESSAGE_KEY_LOG_OUT = "log_out";

		public const string SignInProviderKey = "SignInProviderKey";

		public const string FacebookTokenKey = "FacebookTokenKey";

		public const string CurrentUsernameKey = "CurrentUsernameKey";

		public const string SkipUntrustedCertificateKey = "SkipUntrustedCertificateKey";

        public const string IsFirstUseKey = "IsFirstUseKey";

        public const string SingPassCodeKey = "SingPassCodeKey";

        public const string NotificationSelected = "NotificationSelected";

		#endregion

		public const string CheckEmailValidationPatern = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";

		#region Sign in providers

		public const string FacebookProvider = "Facebook";

		public const string EmailProvider = "Email";

		public const string PhoneNumberProvider = "PhoneNumber";

		#endregion

		public const string RegisteredCustomerConfirmationCodeKey = "RegisteredCustomerConfirmationCodeKey";

        public const string RegisteredCustomerConfirmationCodeStartTimeKey = "RegisteredCustomerConfirmationCodeStartTimeKey";


        /// <summary>
        /// This group holds error strings for sign-in failures, compared as exact lower-case
        /// values.
        /// </summary>
        public const string InvalidGrant = "invalid_grant";

		public const string PhoneNumberIsNotConfirmed = "phone_number_not_confirm";

        public const string InactiveUser = "inactive_user";

        /// <summary>
        /// Section keys use PascalCase values that differ from the constant names in places, such
        /// as MembershipBigInvestmentKey holding "MyProject".
        /// </summary>
        public const string MembershipPersonalDetailsKey = "PersonalDetail";

        public const string MembershipNeedKey = "Need";

		public const string MembershipLifestyleKey = "Lifestyle";

        public const string MembershipPropertyKey = "Property";

        public const string MembershipRiskProfileKey = "RiskProfile";

        public const string MembershipSavingKey = "Saving";

        public const string MembershipRetirementPlaningKey = "RetirementPlaning";

        public const string MembershipBigInvestmentKey = "MyProject";

        public const string MembershipIncomeProtectionKey = "IncomeProtection";

        #region Messenger keys

        public const string MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED = "MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED";

        // For iOS only, fire this message at the beginning of view model initialization for hiding confirmation dialog from another view model (ex, Refund)
        public const string HIDE_CONFIRMATION_DIALOG_FLAG = "HIDE_CONFIRMATION_DIALOG_FLAG";

        // To force clinic list view to assign distance for each clinic
        public const string ASSIGN_CLINICS_FROM_MEMBERSHIPCARD = "ASSIGN_CLINICS_FROM_MEMBERSHIPCARD";

        // To force MyCardView to go navigate to dependant card
        public const string SHOW_DEPENDANT_CARD = "SHOW_DEPENDANT_CARD";

        public const string NAVIGATE_TO_MY_DOCTOR = "NAVIGATE_TO_MY_DOCTOR";

        /// <summary>
        /// The value is "SET_MY_CARD_TAB", not the constant's own name, so code comparing by value
        /// sees the card-tab string.
        /// </summary>
        public const string SET_MY_PROFILE_TAB = "SET_MY_CARD_TAB";

        public const string SET_MY_INSURANCE_TAB = "SET_MY_INSURANCE_TAB";

        #endregion

        public const string JalvarelPhoneNumber = "+65 55550100";

		#region News keys

		/// <summary>
		/// The news and booking keys reuse the constant name as the value.
		/// </summary>
		public const string MESSAGE_PIN_NEWS = "MESSAGE_PIN_NEWS";

		public const string MESSAGE_UNPIN_NEWS = "MESSAGE_UNPIN_NEWS";

		public const string RELOAD_PIN_NEWS = "RELOAD_PIN_NEWS";

		public const string CREATE_NEWS_POST_CREATED_BY_USER = "CREATE_NEWS_POST_CREATED_BY_USER";

		public const string EDIT_NEWS_POST_CREATED_BY_USER = "EDIT_NEWS_POST_CREATED_BY_USER";

		public const string DELETE_NEWS_POST_CREATED_BY_USER = "DELETE_NEWS_POST_CREATED_BY_USER";

		public const string POSTED_NEWS_POST_COMMENT_BY_USER = "POSTED_NEWS_POST_COMMENT_BY_USER";
		#endregion

		#region Booking keys

        public const string UPDATE_BOOKING_STATUS = "UPDATE_BOOKING_STATUS";
        public const string DELETE_BOOKING = "DELETE_BOOKING";

		#endregion
	}
}
