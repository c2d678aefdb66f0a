using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    /// <summary>
    /// Title header of the clinic search, with a filter button that opens and closes the filter
    /// and shows how many filters are applied.
    /// </summary>
    public class ClinicLocateHeader : TitleCommonHeader
    {
        private AppCompatTextView _filterTextView;
        private bool _isFilterOpen;

        public Action OnOpenFilter { get; set; }

        public Action OnCloseFilter { get; set; }

        public ClinicLocateHeader(Context context) : base(context)
        {
            SetRightItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateTextButton(context, "Filter", OnFilterClick, textView => _filterTextView = textView)
            });
        }

        public void SetFilterCount(int count)
        {
            _filterTextView.Text = count > 0 ? $"Filter ({count})" : "Filter";
        }

        /// <summary>
        /// Closes the filter, as its own button does when the filter is open.
        /// </summary>
        public void OnCloseClick()
        {
            _isFilterOpen = false;
            OnCloseFilter?.Invoke();
        }

        private void OnFilterClick()
        {
            if (_isFilterOpen)
            {
                OnCloseClick();
            }
            else
            {
                _isFilterOpen = true;
                OnOpenFilter?.Invoke();
            }
        }
    }
}
