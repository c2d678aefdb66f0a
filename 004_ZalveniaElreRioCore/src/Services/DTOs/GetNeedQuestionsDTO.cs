using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    /// <summary>
    /// A set of need-assessment, coverage or risk-profile questions with their answers.
    /// </summary>
    public class GetNeedQuestionsDTO
    {
        public List<Question> Questions { get; set; }
    }
}
