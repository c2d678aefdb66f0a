using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request.LOBRequest
{
    /// <summary>
    /// A policy the customer adds, with the agents to share it with and the ids of files already
    /// uploaded for it; JSON body.
    /// </summary>
    public class AddPolicyRequest : BaseRequest
    {
        [RequestParam(PropertyName = "Policy")]
        public Policy Policy { get; set; }

        [RequestParam(PropertyName = "AgentIds")]
        public string[] AgentIds { get; set; }

        [RequestParam(PropertyName = "AttachmentIds")]
        public string[] AttachmentIds { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
