// Stands in for Firebase's InstanceIdResult (not served here): the id and token. As in the Java
// library, it is an interface, and its text is the object's description, not the token.
namespace Firebase.Iid
{
    public interface IInstanceIdResult
    {
        string Id { get; }

        string Token { get; }
    }

    internal sealed class InstanceIdResult : Java.Lang.Object, IInstanceIdResult
    {
        internal InstanceIdResult(string id, string token)
        {
            Id = id;
            Token = token;
        }

        public string Id { get; }

        public string Token { get; }
    }
}
