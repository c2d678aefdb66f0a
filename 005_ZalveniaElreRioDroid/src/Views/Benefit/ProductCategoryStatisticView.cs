/*
 * Arranges its children in centered, wrapping rows. OnMeasure measures each child against a fixed
 * 100 dp bound and packs the children left to right into Row records, opening a new row when the
 * next child would not fit the inner width. OnLayout then reads those rows back to position each
 * child. The Rows list is state shared by the two passes, so layout relies on a measure pass
 * having filled it first. The first row is created by the Context constructors and kept across
 * passes, while later rows are rebuilt on every measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    public class ProductCategoryStatisticView : ViewGroup
    {
        private int _horizontalSpacing;
        private int _verticalSpacing;

        public int HorizontalSpacing
        {
            get => _horizontalSpacing;
            set
            {
                _horizontalSpacing = value;
                RequestLayout();
            }
        }

        public int VerticalSpacing
        {
            get => _verticalSpacing;
            set
            {
                _verticalSpacing = value;
                RequestLayout();
            }
        }

        /// <summary>
        /// Holds the row packing from the last OnMeasure; OnLayout reads it without changing it.
        /// </summary>
        private readonly List<Row> Rows = new List<Row>();

        public ProductCategoryStatisticView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ProductCategoryStatisticView(Context context) : base(context)
        {
            LoadParameters(context);
        }

        public ProductCategoryStatisticView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LoadParameters(context);
        }

        public ProductCategoryStatisticView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            LoadParameters(context);
        }

        public ProductCategoryStatisticView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            LoadParameters(context);
        }

        private void LoadParameters(Context context)
        {
            // This first row survives every ClearAllViews call, so Rows.Last() in OnMeasure has a
            // row to return.
            Rows.Add(new Row());

            // Both spacings start at the default_padding dimension, converted to whole pixels.
            HorizontalSpacing = Resources.GetDimensionPixelSize(Resource.Dimension.default_padding);
            VerticalSpacing = Resources.GetDimensionPixelSize(Resource.Dimension.default_padding);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var initialX = 0;
            var initialY = PaddingTop;

            foreach (var row in Rows)
            {
                // Each row is centered across the full width r - l, not the padded width. For
                // example, a 216-pixel row in a width of 300 starts at x 42.
                initialX = (int)((r - l - row.Width) / 2F);

                foreach (var child in row.ItemViews)
                {
                    child.Layout(initialX, initialY, initialX + child.MeasuredWidth, initialY + child.MeasuredHeight);
                    initialX += child.MeasuredWidth + HorizontalSpacing;
                }

                // Rows stack downward from PaddingTop; each advances y by the row's tallest child
                // plus the vertical gap.
                initialY += row.Height + VerticalSpacing;
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Row state from the previous pass is discarded first, because measure can run several
            // times before a layout.
            ClearAllViews();

            var widthSpecMode = MeasureSpec.GetMode(widthMeasureSpec);
            var inWidthSpecSize = MeasureSpec.GetSize(widthMeasureSpec);
            var hightSpecMode = MeasureSpec.GetMode(heightMeasureSpec);
            var inHeightSpecSize = MeasureSpec.GetSize(heightMeasureSpec);

            // Each child is limited to at most 100 dp in both width and height.
            var childHeight = (int)UnitConverter.ConvertDpToPx(Context, 100);
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Measure(MeasureSpec.MakeMeasureSpec(childHeight, MeasureSpecMode.AtMost), MeasureSpec.MakeMeasureSpec(childHeight, MeasureSpecMode.AtMost));

                var lastRow = Rows.Last();
                // Spacing is added before every child except the first. Example with 300 pixels of
                // inner width, 100-pixel children and spacing 16: widths run 100, then 216, then
                // 332, which does not fit, so the third child opens a new row.
                var width = lastRow.Width + child.MeasuredWidth + Convert.ToInt32(i > 0) * HorizontalSpacing;
                // The comparison is strict, so a child that would make the row exactly fill the
                // inner width also wraps.
                if (width < inWidthSpecSize - PaddingLeft - PaddingRight)
                {
                    lastRow.Width = width;
                    lastRow.Height = Math.Max(lastRow.Height, child.MeasuredHeight);
                    lastRow.ItemViews.Add(child);
                }
                else
                {
                    // A new row starts with only this child's width and no leading spacing.
                    var row = new Row() { Position = Rows.Count };
                    row.Width += child.MeasuredWidth;
                    row.Height = Math.Max(lastRow.Height, child.MeasuredHeight);
                    row.ItemViews.Add(child);
                    Rows.Add(row);
                }
            }

            int measuredWidth;
            switch (widthSpecMode)
            {
                // Exactly uses the given size less padding, and the padding is added back below,
                // so the result equals the spec. AtMost reports the widest row, and Unspecified
                // reports zero content width.
                case MeasureSpecMode.Exactly:
                    measuredWidth = inWidthSpecSize - PaddingLeft - PaddingRight;
                    break;
                case MeasureSpecMode.AtMost:
                    measuredWidth = Rows.Max(row => row.Width);
                    break;
                default:
                    measuredWidth = 0;
                    break;
            }

            int measuredHeight;
            if (hightSpecMode == MeasureSpecMode.Exactly)
            {
                measuredHeight = inHeightSpecSize - PaddingTop - PaddingBottom;
            }
            else
            {
                // Without an exact height, the content height is the sum of the row heights plus
                // one vertical gap between each pair of rows.
                measuredHeight = Rows.Sum(row => row.Height);
                if (Rows.Count > 0)
                {
                    measuredHeight += (Rows.Count - 1) * VerticalSpacing;
                }
            }

            SetMeasuredDimension(measuredWidth + PaddingLeft + PaddingRight, measuredHeight + PaddingTop + PaddingBottom);
        }

        private void ClearAllViews()
        {
            foreach (var row in Rows)
            {
                row.Reset();
            }
            // Removes every row after the first; the first row is only reset.
            Rows.RemoveRange(1, Rows.Count - 1);
        }

        /// <summary>
        /// Per-row bookkeeping filled during OnMeasure: the total width including spacing, the
        /// height of the tallest child, and the children in order.
        /// </summary>
        private class Row
        {
            public int Position { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }

            public void Reset()
            {
                Position = 0;
                Width = 0;
                Height = 0;
                ItemViews.Clear();
            }

            public List<View> ItemViews { get; set; } = new List<View>();
        }
    }
}
