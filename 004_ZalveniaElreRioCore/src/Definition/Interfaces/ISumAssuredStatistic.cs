using Zalvenia.ElreRio.Core.Definition.Enums;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define a common interface for all sum assurance statistics.
	/// </summary>
	public interface ISumAssuredStatistic
	{
		/// <summary>
		/// Name of the statistic
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// Number of policies the user holds contribute to this statistic.
		/// </summary>
		int NumberOfPolicy { get; set; }
		/// <summary>
		/// Sum assured breakdown, contribution of all policies
		/// </summary>
		IEnumerable<ISumAssuredDetailStatistic> SumAssured { get; set; }
	}
}
