/*
 * A compound view that wraps the app's Slider with a title, fixed fonts and colours, and a warning
 * icon. Every public constructor inflates the layout and hooks the slider's value-changed event.
 * The properties read and write through to the inner Slider. Value changes are re-raised from this
 * view, so callers subscribe here rather than to the inner slider.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using System;
using Color = Android.Graphics.Color;

namespace Zalvenia.ElreRio.Droid.Screens.KYCMyHealth
{
    public class MyHealthSlider : FrameLayout
    {
        private AppCompatTextView _titleTextView;
        private Slider _sliderView;
        ImageView warningIconImageView;
        private bool warningIconVisible;

        public string Title
        {
            // The getter returns null when the title view is missing, but the setter would throw
            // in that case.
            get { return _titleTextView?.Text; }
            set { _titleTextView.Text = value; }
        }

        public string SliderLeftText
        {
            get { return _sliderView.Title; }
            set { _sliderView.Title = value; }
        }

        public string SliderRightText
        {
            get { return _sliderView.RightText; }
            set { _sliderView.RightText = value; }
        }

        public long SliderMaxValue
        {
            get { return _sliderView.ProgressMaxValue; }
            set { _sliderView.ProgressMaxValue = value; }
        }

        public long SliderMinValue
        {
            get { return _sliderView.ProgressMinValue; }
            set { _sliderView.ProgressMinValue = value; }
        }

        public long SliderCurrentValue
        {
            get { return _sliderView.ProgressCurrentValue; }
            set { _sliderView.ProgressCurrentValue = value; }
        }

        /// <summary>
        /// These return null when no inner slider was found.
        /// </summary>
        public AppCompatTextView SliderLeftLabel => _sliderView?.LeftLabel;
        public AppCompatEditText SliderRightLabel => _sliderView?.RightLabel;

        public bool WarningIconVisible
        {
            get { return this.warningIconVisible; }
            set
            {
                // False sets the icon to Gone, so it takes no layout space instead of leaving a
                // blank gap.
                this.warningIconVisible = value;
                if (value)
                    this.warningIconImageView.Visibility = ViewStates.Visible;
                else
                    this.warningIconImageView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The event is raised with this MyHealthSlider as the sender and the inner slider's event
        /// args passed through unchanged.
        /// </summary>
        public event EventHandler<Slider.ProgressChangedEventArgs> OnCurrentValueChanged;

        public MyHealthSlider(Context context) : base(context)
        {
            Initialize(context);
        }

        public MyHealthSlider(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public MyHealthSlider(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        public MyHealthSlider(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
        }

        /// <summary>
        /// This constructor does not call Initialize, so no layout is inflated and the view fields
        /// stay unset on this path.
        /// </summary>
        protected MyHealthSlider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        private void Initialize(Context context)
        {
            InitViews(context);
            InitEvents();
        }

        private void InitViews(Context context)
        {
            // The layout is inflated without a root and then added with explicit width MatchParent
            // and height WrapContent, since no parent layout params are applied to it while
            // inflating.
            var rootView = Inflate(context, Resource.Layout.my_health_slider_layout, null);
            var rootViewParams = new FrameLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            this.AddView(rootView, rootViewParams);

            _titleTextView = rootView.FindViewById<AppCompatTextView>(Resource.Id.slider_title_textview);
            _titleTextView.Typeface = TypefaceManager.Instance.GetFont(context, "Fonts/OpenSans-Regular.ttf");

            _sliderView = rootView.FindViewById<Slider>(Resource.Id.myhealth_slider);
            // Only the left label gets the semibold font. The label colours are set in code, not
            // in the layout.
            _sliderView.LeftLabel.Typeface = TypefaceManager.Instance.GetFont(context, "Fonts/OpenSans-Semibold.ttf");
            _sliderView.LeftLabel.SetTextColor(new Color(39, 163, 232));
            _sliderView.RightLabel.SetTextColor(new Color(183, 58, 57));
            // The slider's calculator part is always hidden in this view.
            _sliderView.CalculatorVisibility = ViewStates.Gone;

            this.warningIconImageView = rootView.FindViewById<ImageView>(Resource.Id.warning_iconImageView);
        }

        private void InitEvents()
        {
            // The handler is subscribed once, during construction through any public constructor.
            _sliderView.OnCurrentValueChanged += OnSliderViewCurrentValueChanged;
        }

        private void OnSliderViewCurrentValueChanged(object sender, Slider.ProgressChangedEventArgs e)
        {
            OnCurrentValueChanged?.Invoke(this, e);
        }
    }
}
