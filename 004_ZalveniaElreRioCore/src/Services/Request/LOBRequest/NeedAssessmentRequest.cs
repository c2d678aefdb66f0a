/*
 * ServiceManager.UpdateNeedAssessment fills this request and sends it through Call, so the reply
 * is ignored. Questions keeps the caller's IEnumerable as is, so a lazy sequence is evaluated when
 * the body is written, not when the request is built.
 */
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request.LOBRequest
{
    /// <summary>
    /// The answered need-assessment questions with the health figures; JSON body.
    /// </summary>
    public class NeedAssessmentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "Questions")]
        public IEnumerable<Question> Questions { get; set; }

        [RequestParam(PropertyName = "Health")]
        public NeedAssessmentHealth Health { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
