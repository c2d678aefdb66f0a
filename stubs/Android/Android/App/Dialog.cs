// Stands in for android.app.Dialog: a window of its own over the activity; the host shows it
// (Window.Shown) from Show until Dismiss.
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private IDialogInterfaceOnDismissListener _onDismissListener;
        private bool _dismissed;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context) { Dialog = this };
        }

        public Context Context { get; }

        public Window Window { get; }

        public bool IsShowing => Window.IsShowing;

        public bool RequestWindowFeature(int featureId) => true;

        public void SetContentView(int layoutResID) => Window.SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, Window.ContentParent, false));

        public void SetContentView(View view) => Window.SetContentView(view);

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _onDismissListener = listener;

        public virtual void Show()
        {
            _dismissed = false;
            Window.SetShowing(true, true);
        }

        public void Hide() => Window.SetShowing(false, true);

        /// <summary>
        /// Closes the window and tells the dismiss listener, once.
        /// </summary>
        public virtual void Dismiss()
        {
            if (_dismissed)
            {
                return;
            }

            _dismissed = true;
            Window.SetShowing(false, false);
            _onDismissListener?.OnDismiss(this);
        }

        public void Cancel() => Dismiss();
    }
}
