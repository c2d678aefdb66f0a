using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// One vehicle offered in a QA's AnswerJson list, and whether it is chosen.
    /// </summary>
    public class VehicleAnswerJson : IAnswerObject<Vehicle>
    {
        public Vehicle Detail { get; set; }

        public bool IsChosen { get; set; }
    }
}
