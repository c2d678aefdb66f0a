// Stands in for Mono.Android's Android.Text.AfterTextChangedEventArgs.
using System;

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }
}
