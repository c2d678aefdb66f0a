// Stands in for Java.Lang.Exception.
namespace Java.Lang
{
    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        /// <summary>
        /// Takes a .NET exception as the cause; Mono.Android's takes a Java Throwable.
        /// </summary>
        public Exception(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
