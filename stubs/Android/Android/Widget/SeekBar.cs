// Stands in for android.widget.SeekBar: a progress bar the user drags; a change of progress is told
// to ProgressChanged (FromUser when a finger's drag made it), and a drag's start and end to
// StartTrackingTouch and StopTrackingTouch.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class SeekBar : ProgressBar
    {
        /// <summary>
        /// The finger's moves in a drag, each a touch event that moves the thumb.
        /// </summary>
        private const int DragMoves = 10;

        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        internal override void OnProgressChanged(int progress, bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, fromUser));

        /// <summary>
        /// A finger's drag from the thumb to the progress (on the bar, 0..Max), as AbsSeekBar takes
        /// its touches: the tracking starts, each move sets the progress under the finger as the
        /// user's, and the tracking stops when the finger lifts.
        /// </summary>
        public void Drag(int progress)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            var from = Progress;
            progress = Math.Max(0, Math.Min(progress, Max));
            for (var move = 1; move <= DragMoves; move++)
            {
                SetProgress(from + (int)((long)(progress - from) * move / DragMoves), true);
            }

            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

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

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; }
        }
    }
}
