/*
 * Internal response classes that run base.RepairData and then take the first element of Content
 * into the typed Data property. The address lookup takes that element's Data. The three
 * questionnaire responses share GetNeedQuestionsDTO and expose its Questions. Extra elements are
 * ignored, and a null or empty Content leaves Data unset.
 */
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    class GetAddressFromPostalCodeResponse : BaseResponse<List<GetAddressFromPostalCodeDto>, AddressInfo>
    {
        public override void RepairData()
        {
            base.RepairData();
            // Only the first element is read; First is safe here because Count has already been
            // checked.
            if (Content != null && Content.Count > 0)
            {
                var addressInfo = Content.First();
                Data = addressInfo.Data;
            }
        }
    }

    /// <summary>
    /// The coverage, need-assessment and risk-profile responses have identical bodies and differ
    /// only in their class name.
    /// </summary>
    class GetCoverageResponse : BaseResponse<List<GetNeedQuestionsDTO>, IEnumerable<Definition.Classes.KYCNeed.Question>>
    {
        public override void RepairData()
        {
            base.RepairData();
            if (Content != null && Content.Count > 0)
            {
                Data = Content.First().Questions;
            }
        }
    }

    class GetNeedAssessmentResponse : BaseResponse<List<GetNeedQuestionsDTO>, IEnumerable<Definition.Classes.KYCNeed.Question>>
    {
        public override void RepairData()
        {
            base.RepairData();
            if (Content != null && Content.Count > 0)
            {
                Data = Content.First().Questions;
            }
        }
    }

    class GetRiskProfileResponse : BaseResponse<List<GetNeedQuestionsDTO>, IEnumerable<Definition.Classes.KYCNeed.Question>>
    {
        public override void RepairData()
        {
            base.RepairData();
            if (Content != null && Content.Count > 0)
            {
                Data = Content.First().Questions;
            }
        }
    }
}
