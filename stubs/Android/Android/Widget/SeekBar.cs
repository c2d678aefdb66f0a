// Stands in for android.widget.SeekBar: a progress bar the user drags; a change of progress is told
// to ProgressChanged.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressChanged(int progress) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, false));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }
    }
}
