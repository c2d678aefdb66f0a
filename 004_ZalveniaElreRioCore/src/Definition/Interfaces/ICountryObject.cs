using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with countries
	/// </summary>
    public interface ICountryObject
    {
        /// <summary>
        /// Keyed by string; lookups follow the dictionary's own comparer.
        /// </summary>
        Dictionary<String, CountryInfo> Countries { get; }
    }
}
