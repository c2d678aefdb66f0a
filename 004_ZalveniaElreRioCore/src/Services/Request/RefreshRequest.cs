using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Asks for a new access token with the refresh token (OAuth refresh_token grant).
    /// </summary>
    public class RefreshRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "grant_type")]
        public string GrantType { get; set; } = "refresh_token";

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
    }
}
