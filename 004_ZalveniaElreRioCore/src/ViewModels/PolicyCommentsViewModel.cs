/*
 * Supplies the inherited comments view model with the policy's id, the Policy post type and the
 * agent avatar, each null when Policy is unset.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PolicyCommentsViewModel : InsurerCommentsViewModel
    {
        public Policy Policy { get; set; }

        public override string PostId => Policy?.PolicyId;
        public override PostType PostType => PostType.Policy;
        public override string AgentAvatarUrl => Policy?.AgentAvatarUrl;
    }
}
