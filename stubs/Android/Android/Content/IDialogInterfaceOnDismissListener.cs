// Stands in for android.content.DialogInterface.OnDismissListener.
namespace Android.Content
{
    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }
}
