// Stands in for android.widget.AutoCompleteTextView: an edit text whose typed text (of at least
// Threshold characters) filters its adapter's suggestions and shows the drop-down that holds them
// (nothing is drawn). While the user types, the drop-down follows the adapter's changes; a
// completion with the drop-down's selected row, as a tap on that row, sets the text and tells
// ItemClick.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText
    {
        private BaseAdapter _adapter;
        private bool _blockCompletion;
        private bool _popupCanBeUpdated = true;

        public AutoCompleteTextView(Context context) : this(context, null)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            TextChanged += (sender, e) => Filter();
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.Changed -= OnAdapterChanged;
                }

                _adapter = value;
                if (_adapter != null)
                {
                    _adapter.Changed += OnAdapterChanged;
                }
            }
        }

        public int Threshold { get; set; } = 2;

        public bool IsPopupShowing { get; private set; }

        /// <summary>
        /// The drop-down's selected row; -1 for none.
        /// </summary>
        public int ListSelection { get; set; } = -1;

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void ShowDropDown() => IsPopupShowing = Adapter?.Count > 0;

        public void DismissDropDown()
        {
            IsPopupShowing = false;
            ListSelection = -1;
            _popupCanBeUpdated = false;
        }

        /// <summary>
        /// Completes the text with the shown drop-down's selected row, as a tap on the row does: the
        /// text becomes the item's (the filter's conversion of it, its ToString) without filtering
        /// again, ItemClick is told, and the drop-down closes.
        /// </summary>
        public void PerformCompletion()
        {
            var position = ListSelection;
            if (!IsPopupShowing || position < 0 || position >= Adapter.Count)
            {
                return;
            }

            _blockCompletion = true;
            Text = Adapter.GetItem(position)?.ToString() ?? string.Empty;
            _blockCompletion = false;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
            DismissDropDown();
        }

        private void Filter()
        {
            if (Adapter == null || _blockCompletion)
            {
                return;
            }

            if (Text.Length >= Threshold && Adapter is IFilterable filterable)
            {
                _popupCanBeUpdated = true;
                filterable.Filter.InvokeFilter(Text);
                ShowDropDown();
            }
            else
            {
                DismissDropDown();
            }
        }

        /// <summary>
        /// Once the UI thread is free, the adapter's new items show the drop-down (unless it was
        /// closed since the last typing), and no items left close it.
        /// </summary>
        private void OnAdapterChanged(object sender, EventArgs e) => Post(() =>
        {
            if (Adapter?.Count > 0 && Text.Length >= Threshold)
            {
                if (_popupCanBeUpdated)
                {
                    ShowDropDown();
                }
            }
            else if (IsPopupShowing)
            {
                DismissDropDown();
                _popupCanBeUpdated = true;
            }
        });
    }
}
