using System;
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    /// <summary>
    /// A date field: a tap opens the date picker, and the chosen date shows as text such as
    /// "05-Mar-2024". As a question's answer the date is stored as text.
    /// </summary>
    public class DateEditText : AppCompatTextView, IQuestionView
    {
        private DateTime _value = DateTime.Today;

        public string QuestionId { get; set; }

        public DateTime Value
        {
            get => _value;
            set
            {
                _value = value;
                Text = value.ToString("dd-MMM-yyyy");
            }
        }

        public DateEditText(Context context) : base(context)
        {
            Initialize(context);
        }

        public DateEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Clickable = true;
            Click += (sender, e) =>
            {
                // Android months start at zero.
                new DatePickerDialog(context, (s, args) => Value = args.Date, Value.Year, Value.Month - 1, Value.Day).Show();
            };
        }

        public QA GetAnswers(QA question)
        {
            question.AnswerJson = Value.ToString();
            return question;
        }
    }
}
