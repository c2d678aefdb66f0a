// Stands in for the support library's DialogFragment: a fragment shown in a dialog of its own.
// Its dialog is made before its view (OnCreateDialog), shows the view, is shown while the
// fragment is started, and dismissing it removes the fragment.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener
    {
        private bool _dismissed;

        public Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (_dismissed)
            {
                return;
            }

            _dismissed = true;
            Dialog?.Dismiss();
            if (IsAdded)
            {
                FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            }
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (State >= FragmentManager.ViewCreated)
            {
                Dismiss();
            }
        }

        internal override LayoutInflater PerformGetLayoutInflater()
        {
            if (ShowsDialog)
            {
                Dialog = OnCreateDialog(null);
            }

            return base.PerformGetLayoutInflater();
        }

        internal override void PerformCreateView(ViewGroup container)
        {
            base.PerformCreateView(ShowsDialog ? null : container);
            // Only the dismiss listener is set here; the library also sets the dialog's owner
            // activity, cancelable flag and cancel listener, and throws IllegalStateException if
            // the view already has a parent.
            if (Dialog != null)
            {
                if (View != null)
                {
                    Dialog.SetContentView(View);
                }

                Dialog.SetOnDismissListener(this);
            }
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformStop()
        {
            base.PerformStop();
            Dialog?.Hide();
        }

        internal override void PerformDestroyView()
        {
            if (Dialog != null)
            {
                _dismissed = true;
                Dialog.SetOnDismissListener(null);
                Dialog.Dismiss();
                Dialog = null;
            }

            base.PerformDestroyView();
        }
    }
}
