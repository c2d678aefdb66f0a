// Stands in for Mono.Android's Java.Util.CalendarField (java.util.Calendar's field numbers).
namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5
    }
}
