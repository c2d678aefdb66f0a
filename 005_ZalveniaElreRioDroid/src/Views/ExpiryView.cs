/*
 * Layers a horizontal progress bar and a text view in a frame layout, the text added second so it
 * is drawn over the bar. Ratio is stored as the bar's whole-number progress scaled by Steps, and
 * Text and Typeface pass straight through to the text view.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// A bar filled to the part of the term still left, with the time-left text over it.
    /// </summary>
    public class ExpiryView : FrameLayout
    {
        /// <summary>
        /// The bar's maximum, which keeps the ratio to three decimals: setting 0.4567 stores
        /// progress 456, so reading it back gives 0.456.
        /// </summary>
        private const int Steps = 1000;
        private ProgressBar _progressBar;
        private AppCompatTextView _textView;

        /// <summary>
        /// From 0 (expired) to 1 (the whole term left).
        /// </summary>
        public float Ratio
        {
            get => (float)_progressBar.Progress / Steps;
            // The cast truncates toward zero rather than rounding.
            set => _progressBar.Progress = (int)(value * Steps);
        }

        public string Text
        {
            get => _textView.Text;
            set => _textView.Text = value;
        }

        public Typeface Typeface
        {
            get => _textView.Typeface;
            set => _textView.Typeface = value;
        }

        public ExpiryView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ExpiryView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            _progressBar = new ProgressBar(context, null, Android.Resource.Attribute.ProgressBarStyleHorizontal) { Max = Steps };
            _textView = new AppCompatTextView(context);
            AddView(_progressBar);
            AddView(_textView);
        }
    }
}
