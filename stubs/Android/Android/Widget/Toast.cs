// Stands in for android.widget.Toast: a short message over the screen; the host keeps the last
// one shown.
using Android.Content;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        /// <summary>
        /// The toast shown last.
        /// </summary>
        internal static Toast Shown { get; private set; }

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show() => Shown = this;
    }
}
