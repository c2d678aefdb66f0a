// Stands in for android.widget.RatingBar: a rating in stars (android:numStars, android:stepSize
// and android:rating of its layout element); a change of rating is told to RatingBarChange.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class RatingBar : ProgressBar
    {
        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            var set = attrs as XmlAttributeSet;
            float Number(string name, float defValue) => float.TryParse(set?.Resolved(name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defValue;
            NumStars = (int)Number("android:numStars", 5);
            StepSize = Number("android:stepSize", 0.5f);
            Rating = Number("android:rating", 0);
        }

        private float _rating;

        public int NumStars { get; set; } = 5;

        public float StepSize { get; set; } = 0.5f;

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        /// <summary>
        /// Rounded to the step and kept within 0..NumStars.
        /// </summary>
        public float Rating
        {
            get => _rating;
            set
            {
                // Halves round to even here, so 0.25 with step 0.5 gives 0. Android's Math.round
                // rounds them up, so the same rating gives 0.5.
                var rating = Math.Max(0, Math.Min(NumStars, (float)Math.Round(value / StepSize) * StepSize));
                if (rating != _rating)
                {
                    _rating = rating;
                    RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, rating, false));
                }
            }
        }

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                RatingBar = ratingBar;
                Rating = rating;
                FromUser = fromUser;
            }

            public RatingBar RatingBar { get; }

            public float Rating { get; }

            public bool FromUser { get; }
        }

        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
