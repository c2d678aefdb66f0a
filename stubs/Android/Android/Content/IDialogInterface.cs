// Stands in for android.content.DialogInterface.
namespace Android.Content
{
    public interface IDialogInterface
    {
        void Dismiss();

        void Cancel();
    }
}
