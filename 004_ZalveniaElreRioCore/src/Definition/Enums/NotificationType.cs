/*
 * Holds notification kind names in two forms: string constants whose values equal their own names,
 * and the NotificatonClickAction enum with implicit values 0 to 18. The two sets share only some
 * names, so converting between them by name works only for names such as ClaimDetail or
 * ChatMessage.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// The values are const, so they are compiled into each caller and callers must be rebuilt if a
	/// value changes; comparing a string with them is ordinal and case-sensitive.
	/// </summary>
	public static class NotificationType
	{
		public const string NoAction = "NoAction";
		public const string ClaimDetail = "ClaimDetail";
		public const string QuoteDetail = "QuoteDetail";
		public const string RenewalDetail = "RenewalDetail";
		public const string PolicyDetail = "PolicyDetail";
		public const string ClaimComment = "ClaimComment";
		public const string QuoteComment = "QuoteComment";
		public const string RenewalComment = "RenewalComment";
		public const string PolicyComment = "PolicyComment";
		public const string ChatMessage = "ChatMessage";
		public const string MembershipCardDetail = "MembershipCardDetail";
		public const string NewsDetail = "NewsDetail";
		public const string CustomerDetail = "CustomerDetail";
		public const string ServiceComment = "ServiceComment";
		public const string DependantList = "DependantList";
		public const string VehicleList = "VehicleList";
		public const string PropertyList = "PropertyList";
        public const string PostcardDetail = "PostcardDetail";
        public const string BenefitsDetail = "BenefitsDetail";
        public const string DocumentDetail = "DocumentDetail";
        public const string FinancialDetails = "FinancialDetails";
        public const string CheckInCompleted = "CheckInCompleted";
        public const string PaymentCompleted = "PaymentCompleted";
        public const string NoPaymentAfterCheckIn = "NoPaymentAfterCheckIn";
        public const string BookingPublication = "BookingPublication";
        public const string ScheduledEmailDetails = "ScheduledEmailDetails";
    }

	/// <summary>
	/// Enum.TryParse of NotificationType.NewsDetail gives NewsDetail (10), but MembershipCardDetail
	/// or VehicleList has no member here, so the parse fails.
	/// </summary>
	public enum NotificatonClickAction
	{
        /// <summary>
        /// NoAction is 0, so an unset field of this enum reads as NoAction; inserting a member
        /// shifts the value of every member after it.
        /// </summary>
        NoAction,
        ClaimDetail,
        QuoteDetail,
        RenewalDetail,
        PolicyDetail,
        ClaimComment,
        QuoteComment,
        RenewalComment,
        PolicyComment,
        ChatMessage,
        NewsDetail,
        CustomerDetail,
        AgentDetail,
        AdminDetail,
        ReferredAgentDetail,
        ServiceComment,
        QuoteRequestDetail,
        ServiceManagement,
        CallMeBackRequest
    }
}
