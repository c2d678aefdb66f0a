// Stands in for android.app.AlertDialog: a dialog of a title, a message and up to three buttons
// (android:id/button1 positive, button2 negative, button3 neutral); a tap on a button tells its
// handler and closes the dialog.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        private readonly LinearLayout _content;

        protected AlertDialog(Context context) : base(context)
        {
            _content = new LinearLayout(context) { Orientation = Orientation.Vertical };
            SetContentView(_content);
        }

        internal void AddText(string text, int id)
        {
            if (text != null)
            {
                _content.AddView(new TextView(Context) { Text = text, Id = id });
            }
        }

        internal void AddButton(string text, int which, int id, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text, Id = id };
            button.Click += (sender, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            _content.AddView(button);
        }

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, c => new AlertDialog(c))
            {
            }
        }
    }
}
