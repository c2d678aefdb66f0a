/*
 * Holds a registration request's five values, each tagged as a query-string parameter under the
 * name given in its attribute.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services {
    public class RegisterRequest : BaseRequest {
        [RequestParamAttribute(Type = RequestParamType.QueryString, PropertyName = "Username")]
        public string Username { get; set; }

        [RequestParamAttribute(Type = RequestParamType.QueryString, PropertyName = "Email")]
        public string Email { get; set; }

        [RequestParamAttribute(Type = RequestParamType.QueryString, PropertyName = "Password")]
        public string Password { get; set; }

        [RequestParamAttribute(Type = RequestParamType.QueryString, PropertyName = "ConfirmPassword")]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// This parameter's tagged name is RefNumber rather than the property's own name, so
        /// renaming the property does not change that tagged name.
        /// </summary>
        [RequestParamAttribute(Type = RequestParamType.QueryString, PropertyName = "RefNumber")]
        public string ReferralCode { get; set; }
    }
}
