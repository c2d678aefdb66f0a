using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Password sign-in: the OAuth password grant, as a url-encoded form.
    /// </summary>
    public class LoginRequest : BaseRequest
    {
        [RequestParam(PropertyName = "grant_type")]
        public string GrantType { get; set; } = "password";

        [RequestParam(PropertyName = "username")]
        public string Username { get; set; }

        [RequestParam(PropertyName = "password")]
        public string Password { get; set; }
    }
}
