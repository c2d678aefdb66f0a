// Stands in for Java.Lang.NoClassDefFoundError: raised by the JNIEnv stand-in, which loads no Java
// class.
namespace Java.Lang
{
    public class NoClassDefFoundError : Throwable
    {
        public NoClassDefFoundError(string className) : base(className)
        {
        }
    }
}
