// Stands in for Mono.Android's Android.Locations.Availability.
namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }
}
