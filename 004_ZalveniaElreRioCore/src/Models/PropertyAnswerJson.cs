using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// One property offered in a QA's AnswerJson list, and whether it is chosen.
    /// </summary>
    public class PropertyAnswerJson : IAnswerObject<Property>
    {
        public Property Detail { get; set; }

        public bool IsChosen { get; set; }
    }
}
