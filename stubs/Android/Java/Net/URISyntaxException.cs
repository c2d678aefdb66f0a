// Stands in for java.net.URISyntaxException: a text that is not a valid URI.
namespace Java.Net
{
    public class URISyntaxException : Java.Lang.Exception
    {
        public URISyntaxException(string input, string reason) : base(reason + ": " + input)
        {
            Input = input;
            Reason = reason;
        }

        public string Input { get; }

        public string Reason { get; }
    }
}
