// Stands in for Java.Interop's JniType, a reference to a Java class.
namespace Java.Interop
{
    public class JniType
    {
        public JniType(JniObjectReference peerReference)
        {
            PeerReference = peerReference;
        }

        public JniObjectReference PeerReference { get; }
    }
}
