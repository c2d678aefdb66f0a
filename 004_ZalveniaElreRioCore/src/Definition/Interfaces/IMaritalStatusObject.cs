using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with marital states
	/// </summary>
	public interface IMaritalStatusObject
	{
		/// <summary>
		/// One info entry per marital status; a status cannot repeat as a key.
		/// </summary>
		Dictionary<MaritalStatus, MaritalStatusInfo> MaritalStates { get; }
	}
}
