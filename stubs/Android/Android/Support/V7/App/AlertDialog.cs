// Stands in for the support library's AlertDialog: the framework's alert dialog in AppCompat's look.
using Android.App;
using Android.Content;

namespace Android.Support.V7.App
{
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }

        public new class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context, c => new AlertDialog(c))
            {
            }
        }
    }
}
