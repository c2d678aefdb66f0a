using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with owner states
	/// </summary>
	public interface IOwnerObject
	{
		/// <summary>
		/// One info entry per owner status key.
		/// </summary>
		Dictionary<OwnerStatus, OwnerStatusInfo> OwnerStates { get; }
	}
}
