/*
 * A spinner field filled from a string array: setting DataSource rebuilds the adapter at once, and
 * the selection is read back as a position or as the selected item's text. ApplyData throws when
 * the source is null or empty, so the field needs data before it is used.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Implementations;
using System;

namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
    public class SpinnerInputField : InputField<Spinner>
    {
        public string[] DataSource
        {
            get
            {
                return _dataSource;
            }

            set
            {
                _dataSource = value;
                // A null or empty array is stored first and then makes ApplyData throw.
                ApplyData();
            }
        }

        public int CurrentPosition
        {
            get
            {
                return InputView.SelectedItemPosition;
            }
        }

        public string Value
        {
            get
            {
                // Throws when nothing is selected, because SelectedItem is then null.
                return InputView.SelectedItem.ToString();
            }
        }

        private Context _context;
        private SimpleSpinnerAdapter _adapter;
        private string[] _dataSource;

        public SpinnerInputField(Context context) 
            : base(context)
        {
        }

        public SpinnerInputField(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {
        }

        public SpinnerInputField(Context context, IAttributeSet attrs, int defStyleAttr) 
            : base(context, attrs, defStyleAttr)
        {
        }

        protected override Spinner GetInputView(Context context)
        {
            _context = context;

            var inputView = new Spinner(context);

            return inputView;
        }

        public void ApplyData()
        {
            // Builds a new adapter on every call, using the same item layout for the closed view
            // and the dropdown.
            if (DataSource != null && DataSource.Length > 0)
            {
                _adapter = new SimpleSpinnerAdapter(this.Context, Resource.Layout.spinneritem_left_text, DataSource);
                _adapter.SetDropDownViewResource(Resource.Layout.spinneritem_left_text);
                InputView.Adapter = _adapter;
            }
            else
            {
                throw new Exception("Your DataSource is null. You haven't set data for it yet!");
            }
        }

        public void SetCurrentPosition(int position)
        {
            // The position indexes into DataSource in the order it was given to the adapter.
            InputView.SetSelection(position);
        }
    }
}
