// Stands in for Mono.Android's Android.Runtime.XAPeerMembers, the JNI members of a bound class.
using System;

namespace Android.Runtime
{
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
