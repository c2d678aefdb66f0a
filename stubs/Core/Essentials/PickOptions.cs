// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): what the file picker is asked for.
namespace Xamarin.Essentials
{
    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }
}
