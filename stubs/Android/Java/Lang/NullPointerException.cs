// Stands in for java.lang.NullPointerException.
namespace Java.Lang
{
    /// <summary>
    /// Derives from Exception, skipping Java's RuntimeException.
    /// </summary>
    public class NullPointerException : Exception
    {
        public NullPointerException(string message) : base(message)
        {
        }
    }
}
