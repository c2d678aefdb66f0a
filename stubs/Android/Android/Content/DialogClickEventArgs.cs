// Stands in for Mono.Android's Android.Content.DialogClickEventArgs: which button of a dialog.
using System;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
