// Stands in for java.lang.IndexOutOfBoundsException.
namespace Java.Lang
{
    /// <summary>
    /// Derives from Exception, skipping Java's RuntimeException.
    /// </summary>
    public class IndexOutOfBoundsException : Exception
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }
}
