// Stands in for java.lang.IllegalArgumentException.
namespace Java.Lang
{
    /// <summary>
    /// Derives from Exception, skipping Java's RuntimeException.
    /// </summary>
    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}
