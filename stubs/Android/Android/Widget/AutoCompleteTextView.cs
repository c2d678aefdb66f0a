// Stands in for android.widget.AutoCompleteTextView: an edit text whose typed text (of at least
// Threshold characters) filters its adapter's suggestions and shows the drop-down that holds them
// (nothing is drawn, and the device taps no drop-down row).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText
    {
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

        public BaseAdapter Adapter { get; set; }

        public int Threshold { get; set; } = 2;

        public bool IsPopupShowing { get; private set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void ShowDropDown() => IsPopupShowing = Adapter?.Count > 0;

        public void DismissDropDown() => IsPopupShowing = false;

        private void Filter()
        {
            if (Adapter == null)
            {
                return;
            }

            if (Text.Length >= Threshold && Adapter is IFilterable filterable)
            {
                filterable.Filter.InvokeFilter(Text);
                ShowDropDown();
            }
            else
            {
                DismissDropDown();
            }
        }
    }
}
