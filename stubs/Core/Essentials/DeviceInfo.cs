// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): facts about the device. The app runs as an Android app.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }
}
