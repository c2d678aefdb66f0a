// Stands in for android.content.ComponentName: an app's package and one of its classes.
namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string package, string className)
        {
            PackageName = package;
            ClassName = className;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}
