// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a geographic position.
namespace Xamarin.Essentials
{
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
