// Stands in for android.widget.SeekBar: a progress bar the user drags; a change of progress is told
// to ProgressChanged (FromUser when a finger's drag made it).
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

        internal override void OnProgressChanged(int progress, bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, fromUser));

        /// <summary>
        /// A finger's drag of the thumb to the progress (on the bar, 0..Max): the change is the
        /// user's.
        /// </summary>
        public void Drag(int progress) => SetProgress(progress, true);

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
