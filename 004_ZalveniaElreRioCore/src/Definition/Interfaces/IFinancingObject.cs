using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with financings
	/// </summary>
    public interface IFinancingObject
    {
        /// <summary>
        /// One info entry per financing key; a key cannot appear twice.
        /// </summary>
        Dictionary<Financing, FinancingInfo> Financings { get; }
    }
}
