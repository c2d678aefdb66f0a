// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the MIME types the file picker offers, per platform.
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public class FilePickerFileType
    {
        private readonly IDictionary<DevicePlatform, IEnumerable<string>> _fileTypes;

        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes)
        {
            _fileTypes = fileTypes;
        }

        public static FilePickerFileType Pdf { get; } = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
        {
            { DevicePlatform.Android, new[] { "application/pdf" } },
            { DevicePlatform.iOS, new[] { "com.adobe.pdf" } }
        });
    }
}
