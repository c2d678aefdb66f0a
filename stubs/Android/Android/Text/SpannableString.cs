// Stands in for android.text.SpannableString: a text and the spans set over its ranges.
using System.Collections.Generic;
using System.Linq;

namespace Android.Text
{
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> _spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(string source)
        {
            Text = source ?? string.Empty;
        }

        public SpannableString(Java.Lang.ICharSequence source) : this(source?.ToString())
        {
        }

        protected string Text { get; set; }

        public int Length() => Text.Length;

        /// <summary>
        /// As Android, refuses a range outside the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Text.Length || start > end)
            {
                throw new Java.Lang.IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {Text.Length}");
            }

            _spans.RemoveAll(s => s.What == what);
            _spans.Add((what, start, end, flags));
        }

        public int GetSpanStart(Java.Lang.Object tag) => _spans.FirstOrDefault(s => s.What == tag).What == null ? -1 : _spans.First(s => s.What == tag).Start;

        public int GetSpanEnd(Java.Lang.Object tag) => _spans.FirstOrDefault(s => s.What == tag).What == null ? -1 : _spans.First(s => s.What == tag).End;

        /// <summary>
        /// The spans over any part of [start, end) that are of the type asked for.
        /// </summary>
        public T[] GetSpans<T>(int start, int end) where T : Java.Lang.Object => _spans.Where(s => s.What is T && s.Start < end && s.End > start).Select(s => (T)s.What).ToArray();

        public override string ToString() => Text;
    }
}
