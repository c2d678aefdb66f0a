using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// One option of a QA's AnswerJson list (basic options), whether it is chosen and the value
    /// typed for a customizable option.
    /// </summary>
    public class SimpleAnswerJson : IAnswerObject<SimpleDetail>, ICustomizableValueObject<SimpleDetail>
    {
        public SimpleDetail Detail { get; set; }

        public bool IsChosen { get; set; }

        public string CustomizeValue { get; set; }
    }
}
