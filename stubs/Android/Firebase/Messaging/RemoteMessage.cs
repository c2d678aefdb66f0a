// Stands in for Firebase's RemoteMessage (not served here): a pushed message's data.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public sealed class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }
}
