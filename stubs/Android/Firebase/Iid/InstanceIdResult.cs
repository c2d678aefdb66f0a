// Stands in for Firebase's InstanceIdResult (not served here): the id and token; as text, the token.
namespace Firebase.Iid
{
    public sealed class InstanceIdResult : Java.Lang.Object
    {
        internal InstanceIdResult(string id, string token)
        {
            Id = id;
            Token = token;
        }

        public string Id { get; }

        public string Token { get; }

        public override string ToString() => Token;
    }
}
