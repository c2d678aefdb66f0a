/*
 * Joins the builder and extractor contracts and adds GetLastSection, which returns a TView.
 */
namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	public interface IQuestionsManager<TView> : IQuestionsBuilder<TView>, IQuestionsExtractor
	{
		TView GetLastSection();
	}
}
