// Stands in for android.widget.BaseAdapter: the items of a list, spinner or drop-down, which
// tells its observers when they change.
using System;
using Android.Views;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal event EventHandler Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public virtual void NotifyDataSetInvalidated() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
