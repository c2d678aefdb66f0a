using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    /// <summary>
    /// Text answer of a quote request question; the text is the answer as it is.
    /// </summary>
    public class EditText : AppCompatEditText, IQuestionView
    {
        public string QuestionId { get; set; }

        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public QA GetAnswers(QA question)
        {
            question.AnswerJson = Text;
            return question;
        }
    }
}
