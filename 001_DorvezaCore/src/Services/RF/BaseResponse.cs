namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// Base of every reply. The client hands it the body the server sent (ReadContent) and then
    /// calls <see cref="RepairData"/>.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// A reply without content ignores the body.
        /// </summary>
        internal virtual void ReadContent(string json)
        {
        }

        /// <summary>
        /// Turns what the server sent into what the app shows (image URLs, local times, ...).
        /// </summary>
        public virtual void RepairData()
        {
        }
    }
}
