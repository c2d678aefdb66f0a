// Stands in for java.lang.IllegalStateException.
namespace Java.Lang
{
    /// <summary>
    /// Derives from Exception, skipping Java's RuntimeException.
    /// </summary>
    public class IllegalStateException : Exception
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }
}
