/*
 * Token pair carried in a Facebook sign-in reply's Data field.
 */
namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class FacebookLoginData
    {
        public string AccessToken { get; set; }

        public string TokenType { get; set; }
    }
}
