// Stands in for java.util.Calendar: a point in time in the device's time zone, by fields (the month
// zero-based, as Java's).
using System;

namespace Java.Util
{
    public class Calendar : Java.Lang.Object
    {
        private DateTime _local;

        private Calendar(DateTime local)
        {
            _local = local;
        }

        /// <summary>
        /// Now.
        /// </summary>
        public static Calendar Instance => new Calendar(DateTime.Now);

        public Date Time => new Date(new DateTimeOffset(_local).ToUnixTimeMilliseconds());

        /// <summary>
        /// Sets a field; a day past the month's end rolls over into the next month, as Java's
        /// lenient calendar does.
        /// </summary>
        public void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.Year:
                    _local = _local.AddYears(value - _local.Year);
                    break;
                case CalendarField.Month:
                    _local = _local.AddMonths(value - (_local.Month - 1));
                    break;
                case CalendarField.DayOfMonth:
                    _local = _local.AddDays(value - _local.Day);
                    break;
            }
        }
    }
}
