using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A plain answer option: its text and id; a customizable option lets the user type the value.
    /// </summary>
    public class SimpleDetail : IAnswerDetailsObject, ICustomizable
    {
        public string DetailId { get; set; }

        public string Text { get; set; }

        public bool Customizable { get; set; }
    }
}
