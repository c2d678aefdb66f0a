/*
 * Contract that maps one sequence of QA items to another through Extract.
 */
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface IQuestionsExtractor
	{
		IEnumerable<QA> Extract(IEnumerable<QA> questions);
	}
}
