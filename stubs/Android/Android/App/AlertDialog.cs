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

        public Button GetButton(int whichButton) => _content.FindViewById<Button>(whichButton == ButtonPositive ? Android.Resource.Id.Button1 : whichButton == ButtonNegative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3);

        private void AddText(string text, int id)
        {
            if (text != null)
            {
                _content.AddView(new TextView(Context) { Text = text, Id = id });
            }
        }

        private void AddButton(string text, int which, int id, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text, Id = id };
            button.Click += (sender, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            _content.AddView(button);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly System.Collections.Generic.List<(string Text, int Which, int Id, EventHandler<DialogClickEventArgs> Handler)> _buttons = new System.Collections.Generic.List<(string, int, int, EventHandler<DialogClickEventArgs>)>();
            private string _title;
            private string _message;
            private bool _cancelable = true;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, ButtonPositive, Android.Resource.Id.Button1, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, ButtonNegative, Android.Resource.Id.Button2, handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, ButtonNeutral, Android.Resource.Id.Button3, handler);

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog.AddText(_title, Android.Resource.Id.Title);
                dialog.AddText(_message, Android.Resource.Id.Message);
                foreach (var button in _buttons)
                {
                    dialog.AddButton(button.Text, button.Which, button.Id, button.Handler);
                }

                dialog.SetCancelable(_cancelable);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            private Builder Button(string text, int which, int id, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.RemoveAll(b => b.Which == which);
                _buttons.Add((text, which, id, handler));
                return this;
            }
        }
    }
}
