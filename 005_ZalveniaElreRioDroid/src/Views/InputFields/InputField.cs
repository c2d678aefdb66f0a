/*
 * Builds a vertical field in code. The title row has the title taking the spare width and a
 * warning icon at its end; below it come the subclass's input view at full width and then a red
 * error text. The subclass supplies the input view through GetInputView, and callers reach the
 * input view and the error text through the public accessors.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
    /// <summary>
    /// A titled form field: the title and a warning icon on one row, the input view that the
    /// subclass creates below them, and an error text under it.
    /// </summary>
    public abstract class InputField<TInputView> : LinearLayout where TInputView : View
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _errorTextView;
        protected TInputView _inputView;
        protected ImageView warningIconImageView;

        public TInputView InputView => _inputView;

        public AppCompatTextView ErrorTextView => _errorTextView;

        public string Title
        {
            get => _titleTextView.Text;
            set => _titleTextView.Text = value;
        }

        public bool WarningIconVisible
        {
            // Returns true only for Visible; the hidden state this class uses is Invisible.
            get => warningIconImageView.Visibility == ViewStates.Visible;
            set => UpdateWarningIconVisible(value);
        }

        protected InputField(Context context) : base(context)
        {
            Initialize(context);
        }

        protected InputField(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        protected InputField(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        /// <summary>
        /// Called once from the constructor, before the subclass constructor body runs.
        /// </summary>
        protected abstract TInputView GetInputView(Context context);

        protected void UpdateWarningIconVisible(bool visible)
        {
            // Uses Invisible rather than Gone, so the icon keeps its space and the title's width
            // does not change when it appears.
            warningIconImageView.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            var titleRow = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            _titleTextView = new AppCompatTextView(context);
            // Starts hidden; the icon shows only after WarningIconVisible is set to true.
            warningIconImageView = new ImageView(context) { Visibility = ViewStates.Invisible };
            warningIconImageView.SetImageResource(Resource.Drawable.ic_warning);
            titleRow.AddView(_titleTextView, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            titleRow.AddView(warningIconImageView);
            AddView(titleRow);

            // The subclass's fields are still unset at this point, so GetInputView can rely only
            // on its context argument.
            _inputView = GetInputView(context);
            AddView(_inputView, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

            _errorTextView = new AppCompatTextView(context);
            // The error text is always red, and it stays empty until a caller sets the text of
            // ErrorTextView.
            _errorTextView.SetTextColor(Android.Graphics.Color.Red);
            AddView(_errorTextView);
        }
    }
}
