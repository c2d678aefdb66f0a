using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// One dependant offered in a QA's AnswerJson list, and whether it is chosen.
    /// </summary>
    public class BeneficiaryAnswerJson : IAnswerObject<Dependant>
    {
        public Dependant Detail { get; set; }

        public bool IsChosen { get; set; }
    }
}
