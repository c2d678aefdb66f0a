/*
 * Builds its children in code: a styled title text view on top and, below it, a nested vertical
 * layout that holds one styled text view per value. Title reads and writes the title view's text
 * directly. SetItem wraps one value in a one-element array and goes through SetItems, so both
 * paths clear the old rows and build new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Read-only detail block: a title over one value or a list of values. Tapping a value of the
    /// list raises OnItemClicked with its position.
    /// </summary>
    public class DetailItemView : LinearLayout
    {
        private AppCompatTextView _titleTextView;
        private LinearLayout _itemsLayout;

        public event EventHandler<int> OnItemClicked;

        public string Title
        {
            get => _titleTextView.Text;
            set => _titleTextView.Text = value;
        }

        public DetailItemView(Context context) : base(context)
        {
            Initialize(context);
        }

        public DetailItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        /// <summary>
        /// Both constructors call this, so a view made in code and one inflated from layout XML get
        /// the same children; the title is added first so it sits above the rows.
        /// </summary>
        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            _titleTextView = new AppCompatTextView(context);
            _titleTextView.SetSubDetailStyle();
            _itemsLayout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            AddView(_titleTextView);
            AddView(_itemsLayout);
        }

        public void SetItem(string item)
        {
            SetItems(new[] { item });
        }

        /// <summary>
        /// Replaces the values shown, one row each, in the given order.
        /// </summary>
        public void SetItems(IEnumerable<string> items)
        {
            // Old rows go first, so each call replaces the list rather than adding to it.
            _itemsLayout.RemoveAllViews();
            var position = 0;
            // A null sequence builds no rows, leaving only the title.
            foreach (var item in items ?? Enumerable.Empty<string>())
            {
                // The position is copied into a local for each row, because the lambda would
                // otherwise capture the shared counter and report its final value; with three
                // values the rows raise 0, 1 and 2.
                var index = position++;
                var itemTextView = new AppCompatTextView(Context) { Text = item };
                itemTextView.SetDetailStyle();
                itemTextView.Click += (sender, e) => OnItemClicked?.Invoke(this, index);
                _itemsLayout.AddView(itemTextView);
            }
        }
    }
}
