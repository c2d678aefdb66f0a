using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Comments on a news post with the writer's AvatarUrl built from AvatarId.
    /// </summary>
    public class GetNewsPostCommentsResponse : BaseResponse<List<NewsPostCommentDetails>>
    {
        public override void RepairData()
        {
            Content?.ForEach(comment => comment.AvatarUrl = ServiceManager.GetImageUrl(comment.AvatarId, true));
        }
    }
}
