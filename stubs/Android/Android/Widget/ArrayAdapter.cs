// Stands in for android.widget.ArrayAdapter<T>: a list of items shown by a text view each (the
// layout's root, or its view of the given id), filtered by prefix for a drop-down.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ArrayAdapter<T> : BaseAdapter, IFilterable
    {
        private readonly List<T> _all;
        private readonly int _resource;
        private readonly int _textViewResourceId;
        private List<T> _shown;
        private int? _dropDownResource;

        public ArrayAdapter(Context context, int resource, IList<T> objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
        {
            Context = context;
            _resource = resource;
            _textViewResourceId = textViewResourceId;
            // The items are copied, so later changes to the caller's list don't show here; Android
            // keeps the list it is given.
            _all = new List<T>(objects);
            _shown = _all;
        }

        public Context Context { get; }

        public override int Count => _shown.Count;

        /// <summary>
        /// Each read gives a new filter, where Android keeps one per adapter.
        /// </summary>
        public Filter Filter => new PrefixFilter(this);

        public void Add(T item)
        {
            _all.Add(item);
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection<T> items)
        {
            _all.AddRange(items);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _all.Clear();
            _shown = _all;
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object GetItem(int position) => _shown[position] as Java.Lang.Object ?? new Java.Lang.String(_shown[position]?.ToString());

        public override long GetItemId(int position) => position;

        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(position, convertView ?? LayoutInflater.From(Context).Inflate(_dropDownResource ?? _resource, parent, false));

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return Bind(position, convertView ?? LayoutInflater.From(Context).Inflate(_resource, parent, false));
        }

        private View Bind(int position, View view)
        {
            // A view of another type throws InvalidCastException here, where Android throws
            // IllegalStateException.
            var text = (TextView)(_textViewResourceId == 0 ? view : view.FindViewById(_textViewResourceId));
            text.Text = _shown[position]?.ToString();
            return view;
        }

        private class PrefixFilter : Filter
        {
            private readonly ArrayAdapter<T> _adapter;

            public PrefixFilter(ArrayAdapter<T> adapter)
            {
                _adapter = adapter;
            }

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var prefix = constraint?.ToString().ToLowerInvariant() ?? string.Empty;
                var found = _adapter._all.Where(i => (i?.ToString() ?? string.Empty).ToLowerInvariant().Split(' ').Any(w => w.StartsWith(prefix)) || (i?.ToString() ?? string.Empty).ToLowerInvariant().StartsWith(prefix)).ToList();
                return new FilterResults { Values = found, Count = found.Count };
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                _adapter._shown = (List<T>)results.Values;
                _adapter.NotifyDataSetChanged();
            }
        }
    }
}
