using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services
{
    /// <summary>
    /// Reply to a sign-in or token refresh: the signed-in user with AccessToken, TokenType and
    /// RefreshToken.
    /// </summary>
    public class LoginResponse : BaseResponse<User>
    {
        public string AccessToken => Content?.AccessToken;

        public override void RepairData()
        {
            if (Content != null)
            {
                Content.Avatar = ServiceManager.GetImageUrl(Content.AvatarId, true);
            }
        }
    }
}
