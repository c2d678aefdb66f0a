// Stands in for Mono.Android's JavaObjectExtensions: with no Java VM, a peer is the managed
// object itself, so a cast to a bound interface is a plain managed cast.
namespace Android.Runtime
{
    public static class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
        {
            return instance == null ? null : (TResult)(object)instance;
        }
    }
}
