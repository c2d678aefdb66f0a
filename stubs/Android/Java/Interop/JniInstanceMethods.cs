// Stands in for Java.Interop's JniPeerMembers.JniInstanceMethods: each call needs the Java class,
// which JNIEnv cannot load here.
using System;

namespace Java.Interop
{
    public class JniInstanceMethods
    {
        private readonly JniPeerMembers _members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            _members = members;
        }

        /// <summary>
        /// None of these calls into Java: each gives back the class reference, not a new object or
        /// a method's result as Java.Interop does.
        /// </summary>
        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => _members.JniPeerType.PeerReference;

        public unsafe void FinishCreateInstance(string constructorSignature, object self, JniArgumentValue* parameters) => _ = _members.JniPeerType;

        public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, object self, JniArgumentValue* parameters) => _members.JniPeerType.PeerReference;

        public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, object self, JniArgumentValue* parameters) => _members.JniPeerType.PeerReference;
    }
}
