/*
 * Supplies the inherited comments view model with the quote's id, the Quote post type and the
 * agent avatar, each null when Quote is unset.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class QuoteCommentsViewModel : InsurerCommentsViewModel
    {
        public Quote Quote { get; set; }

        public override string PostId => Quote?.QuoteId;
        public override PostType PostType => PostType.Quote;
        public override string AgentAvatarUrl => Quote?.AgentAvatarUrl;
    }
}
