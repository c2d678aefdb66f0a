// Stands in for Android's SharedPreferences implementation: key-value pairs kept in memory.
using System.Collections.Generic;

namespace Android.Content
{
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    }
}
