namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// Base of every reply. The client fills it from the JSON object the server sends and then
    /// calls <see cref="RepairData"/>.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// Turns what the server sent into what the app shows (image URLs, local times, ...).
        /// </summary>
        public virtual void RepairData()
        {
        }
    }
}
