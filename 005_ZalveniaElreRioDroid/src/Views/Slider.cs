/*
 * The seek bar itself counts only from zero to the span between ProgressMinValue and
 * ProgressMaxValue, and the properties add and remove the minimum so callers work in slider units.
 * User drags and typed amounts both end in RaiseValueChanged, which reports the value read back
 * from the bar after clamping. The right label can be edited only while CalculatorVisibility is
 * Visible.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// A titled seek bar over a long range. The left label shows the title, the right label the
    /// value text set by the screen; with the calculator shown, a number typed into the right label
    /// moves the bar.
    /// </summary>
    public class Slider : LinearLayout
    {
        private AppCompatTextView _leftLabel;
        private AppCompatEditText _rightLabel;
        private ImageView _calculatorImageView;
        private ImageView _warningIconImageView;
        private SeekBar _seekBar;
        private long _minValue;
        private long _maxValue = 100;

        public event EventHandler<ProgressChangedEventArgs> OnCurrentValueChanged;

        public AppCompatTextView LeftLabel => _leftLabel;
        public AppCompatEditText RightLabel => _rightLabel;

        public string Title
        {
            get => _leftLabel.Text;
            set => _leftLabel.Text = value;
        }

        public string RightText
        {
            get => _rightLabel.Text;
            set => _rightLabel.Text = value;
        }

        public long ProgressMinValue
        {
            get => _minValue;
            set
            {
                _minValue = value;
                // With min 1000 and max 5000 the bar's Max is 4000, and the span is cast to int,
                // so it must fit in one. The bar's progress is not moved, so a new minimum shifts
                // the value read back by the same amount.
                _seekBar.Max = (int)(_maxValue - _minValue);
            }
        }

        public long ProgressMaxValue
        {
            get => _maxValue;
            set
            {
                _maxValue = value;
                _seekBar.Max = (int)(_maxValue - _minValue);
            }
        }

        /// <summary>
        /// Setting moves the bar only; OnCurrentValueChanged is raised for the user's changes.
        /// </summary>
        public long ProgressCurrentValue
        {
            get => _seekBar.Progress + _minValue;
            // Out-of-range values are clamped first. With min 1000 and max 5000, setting 7000
            // gives progress 4000 and reads back 5000, and setting 500 gives progress 0 and reads
            // back 1000.
            set => _seekBar.Progress = (int)(Math.Min(Math.Max(value, _minValue), _maxValue) - _minValue);
        }

        public ViewStates CalculatorVisibility
        {
            get => _calculatorImageView.Visibility;
            set
            {
                _calculatorImageView.Visibility = value;
                // Enabled follows the calculator, so the amount can be typed only while its icon
                // shows.
                _rightLabel.Enabled = value == ViewStates.Visible;
            }
        }

        public bool WarningIconVisible
        {
            get => _warningIconImageView.Visibility == ViewStates.Visible;
            set => _warningIconImageView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                // Only the seek bar follows; the right label keeps the state set by
                // CalculatorVisibility.
                base.Enabled = value;
                _seekBar.Enabled = value;
            }
        }

        public Slider(Context context) : base(context)
        {
            Initialize(context);
        }

        public Slider(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public Slider(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            var labelRow = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            _leftLabel = new AppCompatTextView(context);
            _rightLabel = new AppCompatEditText(context) { Enabled = false };
            _rightLabel.InputType = Android.Text.InputTypes.ClassNumber;
            _calculatorImageView = new ImageView(context) { Visibility = ViewStates.Gone };
            _calculatorImageView.SetImageResource(Resource.Drawable.ic_calculator);
            _warningIconImageView = new ImageView(context) { Visibility = ViewStates.Gone };
            _warningIconImageView.SetImageResource(Resource.Drawable.ic_warning);
            // Zero width with weight 1 lets the title take the leftover width, which pushes the
            // icon, the amount and the calculator to the end.
            labelRow.AddView(_leftLabel, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            labelRow.AddView(_warningIconImageView);
            labelRow.AddView(_rightLabel);
            labelRow.AddView(_calculatorImageView);
            AddView(labelRow);

            // The defaults give a span of 0 to 100, matching this initial Max.
            _seekBar = new SeekBar(context) { Max = (int)_maxValue };
            AddView(_seekBar);

            _seekBar.ProgressChanged += (sender, e) =>
            {
                // Bar moves made by the ProgressCurrentValue setter are not user changes, so the
                // typed path raises the event itself.
                if (e.FromUser)
                {
                    RaiseValueChanged();
                }
            };
            _calculatorImageView.Click += (sender, e) => _rightLabel.RequestFocus();
            _rightLabel.EditorAction += (sender, e) =>
            {
                // A typed amount becomes the slider value; text that is not a number is ignored.
                if (long.TryParse(_rightLabel.Text, out var typed))
                {
                    // This is clamped like any other set: typing 9000 with max 5000 puts the bar
                    // at its end and reports 5000, while the label still shows 9000.
                    ProgressCurrentValue = typed;
                    RaiseValueChanged();
                }
                // The action is left unhandled so the editor's default processing of the key still
                // runs.
                e.Handled = false;
            };
        }

        private void RaiseValueChanged()
        {
            OnCurrentValueChanged?.Invoke(this, new ProgressChangedEventArgs(ProgressCurrentValue));
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public long Progress { get; }

            public ProgressChangedEventArgs(long progress)
            {
                Progress = progress;
            }
        }
    }
}
