using System.Net;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// The server answered with a status other than success.
    /// </summary>
    public class HttpStatusCodeException : ServiceException
    {
        public HttpStatusCode StatusCode { get; }

        public HttpStatusCodeException(HttpStatusCode statusCode, ErrorTypes errorType, string errorMessage, string errorCode, string errorData)
            : base(errorType, errorMessage, null, errorCode, errorData)
        {
            StatusCode = statusCode;
        }
    }
}
