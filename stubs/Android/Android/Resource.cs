// Stands in for Mono.Android's Android.Resource (android.R): the framework's own resource ids,
// named "android:..." in ResourceIdManager.
using Android.Runtime;

namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
            public static int Content = ResourceIdManager.GetId("id", "android:content");
        }
    }
}
