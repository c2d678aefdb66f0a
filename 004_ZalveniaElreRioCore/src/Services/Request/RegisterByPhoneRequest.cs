/*
 * Carries the fields of a phone-number sign-up; each property goes out as a query-string parameter
 * under the name its RequestParam gives, for the RegisterByPhone call, whose reply is
 * PhoneNumberConfirmationInfo.
 */
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Registration by phone number; the same query string as RegisterRequest, with PhoneNumber
    /// in place of Email.
    /// </summary>
    public class RegisterByPhoneRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Username")]
        public string Username { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "PhoneNumber")]
        public string PhoneNumber { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Password")]
        public string Password { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "ConfirmPassword")]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// The wire name is "RefNumber", not the property name, so renaming ReferralCode leaves the
        /// query unchanged, while changing PropertyName alters what the server receives.
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "RefNumber")]
        public string ReferralCode { get; set; }
    }
}
