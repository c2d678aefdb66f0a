using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define a IQuestionView is a question representation in the main view
	/// </summary>
	public interface IQuestionView
	{
		/// <summary>
		/// Identifies which question this view renders when answers are collected.
		/// </summary>
		string QuestionId { get; set; }
		QA GetAnswers(QA question);
	}
}
