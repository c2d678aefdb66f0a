// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): text handed to the share sheet.
namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Subject { get; set; }

        public string Title { get; set; }

        public string Uri { get; set; }
    }
}
