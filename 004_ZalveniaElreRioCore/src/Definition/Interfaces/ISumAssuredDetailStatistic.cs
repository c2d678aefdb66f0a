using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define a common interface for all sum assure detail statistic a.k.a nested sum assured statistic
	/// </summary>
	public interface ISumAssuredDetailStatistic
	{
		/// <summary>
		/// Name of the sum assured plan
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// Type of the sum assured plan
		/// </summary>
		SumAssuredType Type { get; set; }
		/// <summary>
		/// List of policies the user holds contribute to this sum assured plan
		/// </summary>
		IEnumerable<Policy> Policies { get; set; }
		/// <summary>
		/// Total of amount of this sum assured plan.
		/// </summary>
		double Amount { get; }
	}
}
