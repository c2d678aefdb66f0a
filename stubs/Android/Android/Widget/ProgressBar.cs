// Stands in for android.widget.ProgressBar.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private int _progress;

        public int Max { get; set; } = 100;

        /// <summary>
        /// Kept within 0..Max; a change is told to OnProgressChanged.
        /// </summary>
        public int Progress
        {
            get => _progress;
            set
            {
                var progress = Math.Max(0, Math.Min(value, Max));
                if (progress != _progress)
                {
                    _progress = progress;
                    OnProgressChanged(progress);
                }
            }
        }

        internal virtual void OnProgressChanged(int progress)
        {
        }
    }
}
