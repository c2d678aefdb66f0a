// Stands in for android.widget.Spinner: shows the adapter's selected item as its child (nothing is
// drawn); selecting another item tells ItemSelected, posted to the UI thread as Android does.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class Spinner : AdapterView
    {
        private BaseAdapter _adapter;
        private int _selected = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>
        /// Setting an adapter with items selects the first.
        /// </summary>
        public BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.Changed -= OnChanged;
                }

                _adapter = value;
                _selected = -1;
                if (_adapter != null)
                {
                    _adapter.Changed += OnChanged;
                }

                OnChanged(this, EventArgs.Empty);
            }
        }

        public int SelectedItemPosition => _selected;

        public Java.Lang.Object SelectedItem => _selected < 0 ? null : _adapter.GetItem(_selected);

        public void SetSelection(int position)
        {
            if (_adapter == null || position < 0 || position >= _adapter.Count || position == _selected)
            {
                return;
            }

            _selected = position;
            RemoveAllViews();
            var view = _adapter.GetView(position, null, this);
            AddView(view);
            Post(() => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, _adapter.GetItemId(position))));
        }

        private void OnChanged(object sender, EventArgs e)
        {
            var count = _adapter?.Count ?? 0;
            var position = _selected < 0 ? 0 : Math.Min(_selected, count - 1);
            // Clearing the selection first makes SetSelection tell ItemSelected again even when
            // the same position stays selected. Android tells it only when the selected position
            // or row id changes.
            _selected = -1;
            RemoveAllViews();
            if (count > 0)
            {
                SetSelection(position);
            }
        }
    }
}
