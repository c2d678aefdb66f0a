// Stands in for android.os.Handler: posts work to a looper's thread, now or after a delay.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        /// <summary>
        /// Android throws on a thread without a looper; this stub uses the main looper.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public bool Post(Action action)
        {
            if (_looper == null)
            {
                action();
            }
            else
            {
                _looper.Post(action);
            }

            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => Post(action));
            return true;
        }
    }
}
