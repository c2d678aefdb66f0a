using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with nationalities
	/// </summary>
    public interface INationalityObject
    {
        /// <summary>
        /// Keyed by string; each nationality key appears at most once.
        /// </summary>
        Dictionary<string, NationalityInfo> Nationalities { get; }
    }
}
