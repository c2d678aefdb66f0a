/*
 * Generic contract that passes a TView container and a QA sequence to Build.
 */
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface IQuestionsBuilder<TView>
	{
		void Build(TView containerView, IEnumerable<QA> questions);
	}
}
