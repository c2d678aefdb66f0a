// Stands in for Java.Interop's JniPeerMembers.JniStaticMethods: each call needs the Java class,
// which JNIEnv cannot load here.
namespace Java.Interop
{
    public class JniStaticMethods
    {
        private readonly JniPeerMembers _members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            _members = members;
        }

        public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => _ = _members.JniPeerType;
    }
}
