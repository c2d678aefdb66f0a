/*
 * SetData must run before GetData. It keeps the question and builds one radio button per answer,
 * sorted by Order, and GetData later pairs answer i with button i in that same sorted order. Order
 * works apart from both and only fills the position label.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;

namespace Zalvenia.ElreRio.Droid.Views.Need
{
    /// <summary>
    /// One risk profile question: its place in the list, its text, and its answers, of which one
    /// is chosen. GetData hands back a copy with the choice marked.
    /// </summary>
    public class QuestionView : LinearLayout, IQuestionView
    {
        private AppCompatTextView _orderTextView;
        private AppCompatTextView _nameTextView;
        private RadioGroup _answersGroup;
        private readonly List<RadioButton> _answerButtons = new List<RadioButton>();
        private Question _question;
        private OrderModel _order;

        public OrderModel Order
        {
            get => _order;
            set
            {
                _order = value;
                // For Position 3 and TotalCount 10 the label reads "3/10"; a null model clears it.
                _orderTextView.Text = value == null ? null : $"{value.Position}/{value.TotalCount}";
            }
        }

        public QuestionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public QuestionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            _orderTextView = new AppCompatTextView(context);
            _nameTextView = new AppCompatTextView(context);
            _answersGroup = new RadioGroup(context);
            AddView(_orderTextView);
            AddView(_nameTextView);
            AddView(_answersGroup);
        }

        public void SetData(Question question)
        {
            _question = question;
            _nameTextView.Text = question?.Name;
            // Clearing both the group and the list lets SetData run again without leaving old
            // buttons or stale indexes behind.
            _answersGroup.RemoveAllViews();
            _answerButtons.Clear();
            // A null question or a null answer list gives no buttons.
            foreach (var answer in question?.Answers?.OrderBy(a => a.Order) ?? Enumerable.Empty<Answer>())
            {
                // Each button gets a fresh view id because a RadioGroup tells its buttons apart by
                // id when it keeps only one of them checked.
                var button = new RadioButton(Context) { Id = GenerateViewId(), Text = answer.Name };
                _answersGroup.AddView(button);
                button.Checked = answer.Selected;
                _answerButtons.Add(button);
            }
        }

        public Question GetData()
        {
            var question = new Question(_question);
            // The answers are sorted by Order again so answer i lines up with button i. Answer is
            // a class, so setting Selected through this list marks the answers held by the
            // returned question.
            var answers = question.Answers?.OrderBy(a => a.Order).ToList() ?? new List<Answer>();
            for (var i = 0; i < answers.Count; i++)
            {
                answers[i].Selected = _answerButtons[i].Checked;
            }

            return question;
        }

        public class OrderModel
        {
            public int Position { get; set; }

            public int TotalCount { get; set; }
        }
    }
}
