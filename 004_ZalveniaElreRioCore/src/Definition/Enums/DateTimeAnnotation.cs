/*
 * Names the parts of a date and time; values are implicit, counting from Year 0 up to None 17.
 */
using System;
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum DateTimeAnnotation
    {
        Year,
        Quarter,
        Month,
        WeekInYear,
        WeekInMonth,
        DayInMonth,
        DayInYear,
        DayInWeek,
        DayOfWeekInMonth,
        Hour,
        Hour24,
        Minute,
        Second,
        Millisecond,
        Marker,
        TimeZone,
        Era,
        None
    }
}
