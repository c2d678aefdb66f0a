using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// News and promotions with ImageUrl built from ImageId.
    /// </summary>
    public class GetNewPromotionsResponse : BaseResponse<List<NewPromotion>>
    {
        public override void RepairData()
        {
            Content?.ForEach(news => news.ImageUrl = string.IsNullOrEmpty(news.ImageId) ? null : ServiceManager.GetImageUrl(news.ImageId));
        }
    }
}
