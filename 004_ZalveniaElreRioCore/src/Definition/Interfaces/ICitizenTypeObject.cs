using Zalvenia.ElreRio.Core.Definition.Enums;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with citizen types
	/// </summary>
    public interface ICitizenTypeObject
    {
        /// <summary>
        /// Keyed by string, so lookups are case-sensitive under the default comparer and duplicate
        /// keys cannot coexist.
        /// </summary>
        Dictionary<string, string> CitizenTypes { get; }
    }
}
