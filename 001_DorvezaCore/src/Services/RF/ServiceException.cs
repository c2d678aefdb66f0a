using System;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// A failed service call. ErrorData holds the raw reply body, ErrorCode and ErrorMessage what
    /// the server said in it.
    /// </summary>
    public class ServiceException : Exception
    {
        public ErrorTypes ErrorType { get; }

        public string ErrorCode { get; }

        public string ErrorMessage { get; }

        public string ErrorData { get; }

        public ServiceException(ErrorTypes errorType, string errorMessage, Exception innerException = null, string errorCode = null, string errorData = null)
            : base(errorMessage ?? errorType.ToString(), innerException)
        {
            ErrorType = errorType;
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
            ErrorData = errorData;
        }
    }
}
