// Stands in for java.io.FileNotFoundException.
namespace Java.IO
{
    /// <summary>
    /// Derives from Exception directly; in Java it extends IOException.
    /// </summary>
    public class FileNotFoundException : Java.Lang.Exception
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
