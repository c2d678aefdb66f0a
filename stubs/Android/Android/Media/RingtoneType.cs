// Stands in for Mono.Android's Android.Media.RingtoneType.
namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }
}
