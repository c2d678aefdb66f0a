using System;
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Login request
    /// </summary>
    public class FacebookLoginRequest : BaseRequest
    {
        /// <summary>
        /// Facebook access token
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "facebookAccessToken")]
        public string facebookAccessToken { get; set; }
    }
}
