using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// SingPass sign-in that links the SingPass code to an account named by username and
    /// password; parameters in the query string, like SingPassLoginRequest.
    /// </summary>
    public class SingPassPasswordLoginRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Username")]
        public string Username { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Password")]
        public string Password { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "Code")]
        public string Code { get; set; }
    }
}
