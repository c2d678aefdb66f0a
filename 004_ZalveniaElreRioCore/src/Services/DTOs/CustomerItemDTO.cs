namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    /// <summary>
    /// One entry of a customer write reply: Data is the id or value the server gives back, and
    /// RedirectLink a link to follow (forgot password).
    /// </summary>
    public class CustomerItemDTO
    {
        public string Data { get; set; }

        public string RedirectLink { get; set; }
    }
}
