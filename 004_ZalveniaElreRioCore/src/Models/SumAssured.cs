using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// SumAssured object.
    /// </summary>
    public class SumAssured : ISumAssuredObject
    {
        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name.</value>
        public string Name => SumAssuredUtils.GetName(Type);

        /// <summary>
        /// Changing Type also changes the derived Name.
        /// </summary>
        public SumAssuredType Type { get; set; }
    }
}
