/*
 * Settable contract holding a Membership, a string-to-bool map of missing fields and a dependents
 * count.
 */
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface IMembershipInfoObservable
	{
		Membership Membership { get; set; }
		Dictionary<string, bool> MissingFields { get; set; }
		int DependentsCount { get; set; }
	}
}
