using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Name has no setter, so implementers derive it, which may be from Type.
	/// </summary>
	public interface ISumAssuredObject
	{
		/// <summary>
		/// Amount of the sum assured
		/// </summary>
		double Amount { get; set; }
		/// <summary>
		/// Type of the sum assured that define data on display
		/// </summary>
		SumAssuredType Type { get; set; }
		/// <summary>
		/// Name of the sum assured to display
		/// </summary>
		string Name { get; }
	}
}
