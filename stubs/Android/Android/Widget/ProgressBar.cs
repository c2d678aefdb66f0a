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
        /// Kept within 0..Max; a change is told to OnProgressChanged, as not the user's.
        /// </summary>
        public int Progress
        {
            get => _progress;
            set => SetProgress(value, false);
        }

        /// <summary>
        /// Android's setProgressInternal: the progress kept within 0..Max, a change told to
        /// OnProgressChanged with whether the user made it.
        /// </summary>
        internal void SetProgress(int value, bool fromUser)
        {
            var progress = Math.Max(0, Math.Min(value, Max));
            if (progress != _progress)
            {
                _progress = progress;
                OnProgressChanged(progress, fromUser);
            }
        }

        internal virtual void OnProgressChanged(int progress, bool fromUser)
        {
        }
    }
}
