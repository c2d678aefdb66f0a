namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    /// <summary>
    /// Reply to a Facebook sign-in: Data carries the issued token.
    /// </summary>
    public class FacebookLoginDTO
    {
        public FacebookLoginData Data { get; set; }
    }
}
