// Stands in for the builder of android.app.AlertDialog and of the support library's AlertDialog:
// the title, message and buttons of the dialog to create.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : AlertDialog
    {
        private readonly Context _context;
        private readonly Func<Context, TDialog> _create;
        private readonly List<(string Text, int Which, int Id, EventHandler<DialogClickEventArgs> Handler)> _buttons = new List<(string, int, int, EventHandler<DialogClickEventArgs>)>();
        private string _title;
        private string _message;
        private bool _cancelable = true;

        protected AlertDialogBuilder(Context context, Func<Context, TDialog> create)
        {
            _context = context;
            _create = create;
        }

        public TBuilder SetTitle(string title)
        {
            _title = title;
            return (TBuilder)this;
        }

        public TBuilder SetMessage(string message)
        {
            _message = message;
            return (TBuilder)this;
        }

        public TBuilder SetCancelable(bool cancelable)
        {
            _cancelable = cancelable;
            return (TBuilder)this;
        }

        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, AlertDialog.ButtonPositive, Android.Resource.Id.Button1, handler);

        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, AlertDialog.ButtonNegative, Android.Resource.Id.Button2, handler);

        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, AlertDialog.ButtonNeutral, Android.Resource.Id.Button3, handler);

        public TDialog Create()
        {
            var dialog = _create(_context);
            dialog.AddText(_title, Android.Resource.Id.Title);
            dialog.AddText(_message, Android.Resource.Id.Message);
            // Create adds a button for every one that was set, even one with null text, while
            // Android's AlertDialog hides a button whose text is empty.
            foreach (var button in _buttons)
            {
                dialog.AddButton(button.Text, button.Which, button.Id, button.Handler);
            }

            dialog.SetCancelable(_cancelable);
            return dialog;
        }

        public TDialog Show()
        {
            var dialog = Create();
            dialog.Show();
            return dialog;
        }

        private TBuilder Button(string text, int which, int id, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons.RemoveAll(b => b.Which == which);
            _buttons.Add((text, which, id, handler));
            return (TBuilder)this;
        }
    }
}
