namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// None is zero, so a default value means no error.
    /// </summary>
    public enum ErrorTypes
    {
        None = 0,

        Unauthorized,

        RequestTimeout,

        TrustFailure,

        NoInternetConnection,

        UnknownServiceResponse,

        ServiceFailed,

        NetworkError,

        UnknownError,

        /// <summary>
        /// The server knows the user but refuses the call (403), e.g. a sign-in with the wrong role.
        /// </summary>
        NotAuthorized,
    }

    public enum RequestBodyType
    {
        Raw = 0,
        FormUrlEncoded = 1,
        FormData = 2
    }

    /// <summary>
    /// Values are explicit, like those of RequestBodyType.
    /// </summary>
    public enum RequestParamType
    {
        Body = 0,
        Path = 1,
        File = 2,
        FileX = 3,
        QueryString = 4
    }

    /// <summary>
    /// Post is zero, so default(ServiceMethod) is Post, not Get.
    /// </summary>
    public enum ServiceMethod
    {
        Post = 0,
        Get = 1,
        Put = 2,
        Delete = 3
    }

}
