// Stands in for Mono.Android's Android.Text.TextChangedEventArgs (TextWatcher.onTextChanged).
using System;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public string Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }
}
