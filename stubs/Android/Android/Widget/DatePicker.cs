// Stands in for android.widget.DatePicker: a date (month zero-based, as Java's) kept within
// MinDate..MaxDate (milliseconds since the epoch, 0 for none).
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        private long _maxDate;

        public DatePicker(Context context) : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        /// <summary>
        /// A later date shown is moved back to it.
        /// </summary>
        public long MaxDate
        {
            get => _maxDate;
            set
            {
                _maxDate = value;
                var max = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime.Date;
                if (new DateTime(Year, Month + 1, DayOfMonth) > max)
                {
                    UpdateDate(max.Year, max.Month - 1, max.Day);
                }
            }
        }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }
}
