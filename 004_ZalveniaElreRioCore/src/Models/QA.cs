using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// One question of a quote request with its answer; AnswerJson holds the options or answer
    /// as JSON, in the shape Type asks for.
    /// </summary>
    public class QA
    {
        public string QAId { get; set; }

        public QAType Type { get; set; }

        public string Title { get; set; }

        public bool IsSingleChoice { get; set; }

        public string AnswerJson { get; set; }
    }
}
