/*
 * Carries the four named parameters for posting a chat message: the agent id, the text content, a
 * file id and a flag marking a file message. BodyType is not overridden, so the base request's
 * default applies.
 */
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Add Chat Message Request
    /// </summary>
    public class AddChatMessageRequest : BaseRequest
    {
        [RequestParam(PropertyName = "AgentId")]
        public string AgentId { get; set; }

        [RequestParam(PropertyName = "Content")]
        public string Content { get; set; }

        [RequestParam(PropertyName = "FileId")]
        public string FileId { get; set; }

        [RequestParam(PropertyName = "IsFile")]
        public bool IsFile { get; set; }
    }
}
