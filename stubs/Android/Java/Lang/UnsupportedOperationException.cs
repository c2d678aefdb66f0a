// Stands in for java.lang.UnsupportedOperationException.
namespace Java.Lang
{
    /// <summary>
    /// Derives from Exception, skipping Java's RuntimeException.
    /// </summary>
    public class UnsupportedOperationException : Exception
    {
        public UnsupportedOperationException(string message) : base(message)
        {
        }
    }
}
