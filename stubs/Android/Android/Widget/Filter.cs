// Stands in for android.widget.Filter: narrows an adapter's items by a constraint, then publishes
// the results (Android does the first part on a worker thread; here both run in turn).
namespace Android.Widget
{
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public void InvokeFilter(string constraint)
        {
            var text = constraint == null ? null : new Java.Lang.String(constraint);
            PublishResults(text, PerformFiltering(text));
        }

        protected class FilterResults : Java.Lang.Object
        {
            public object Values { get; set; }

            public int Count { get; set; }
        }
    }
}
