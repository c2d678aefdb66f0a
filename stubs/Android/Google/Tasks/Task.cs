// Stands in for Google Play services' Task (not served here): a result to come; success listeners
// are called on the UI thread once it has come.
using System.Collections.Generic;
using Android.OS;

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        private readonly List<IOnSuccessListener> _listeners = new List<IOnSuccessListener>();

        public bool IsComplete { get; private set; }

        public Java.Lang.Object Result { get; private set; }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            _listeners.Add(listener);
            if (IsComplete)
            {
                Deliver();
            }

            return this;
        }

        internal void SetResult(Java.Lang.Object result)
        {
            Result = result;
            IsComplete = true;
            Deliver();
        }

        private void Deliver()
        {
            var listeners = _listeners.ToArray();
            _listeners.Clear();
            new Handler(Looper.MainLooper).Post(() =>
            {
                foreach (var listener in listeners)
                {
                    listener.OnSuccess(Result);
                }
            });
        }
    }
}
