// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a geocoded address.
namespace Xamarin.Essentials
{
    public class Placemark
    {
    }
}
