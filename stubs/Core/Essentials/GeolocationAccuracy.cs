// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): how precise a position is asked for.
namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }
}
