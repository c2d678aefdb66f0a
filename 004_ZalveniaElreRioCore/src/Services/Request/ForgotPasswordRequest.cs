using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Forgot password request
    /// </summary>
    public class ForgotPasswordRequest : BaseRequest
    {
        /// <summary>
        /// user's email
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "email")]
        public string Email { get; set; }
    }
}
