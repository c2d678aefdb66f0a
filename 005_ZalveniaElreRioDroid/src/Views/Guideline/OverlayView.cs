using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views.Guideline
{
    /// <summary>
    /// Darkens a screenshot except the part that the current step explains; subclasses draw each
    /// step. The screenshot column is WidthHeightRatio times the view's height wide.
    /// </summary>
    public class OverlayView : View
    {
        private int _currentState;

        public int CurrentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                Invalidate();
            }
        }

        public float WidthHeightRatio { get; set; } = 9f / 16f;

        public OverlayView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public OverlayView(Context context) : base(context)
        {
        }

        public OverlayView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public OverlayView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public OverlayView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }
}
