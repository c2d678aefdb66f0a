using Newtonsoft.Json;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// Base of every request sent through <see cref="IServiceClient"/>. The members declared here
    /// only steer the call (address, method, token); they are never sent as parameters. Each
    /// property of a derived class is a parameter, placed by its <see cref="RequestParamAttribute"/>
    /// (a property without one goes in the body under its JSON name).
    /// </summary>
    public abstract class BaseRequest
    {
        /// <summary>
        /// Path under IServiceConfig.ServiceUrl (or an absolute address). "{Name}" parts are
        /// filled from the Path parameters.
        /// </summary>
        [JsonIgnore]
        public string Uri { get; set; }

        [JsonIgnore]
        public ServiceMethod Method { get; set; }

        /// <summary>
        /// Access token sent as "TokenType TokenAuthentication" in the Authorization header.
        /// </summary>
        [JsonIgnore]
        public string TokenAuthentication { get; set; }

        [JsonIgnore]
        public string TokenType { get; set; } = "Bearer";

        /// <summary>
        /// Refresh token, used to get a new access token when the call is unauthorised.
        /// </summary>
        [JsonIgnore]
        public string TokenRefresh { get; set; }

        /// <summary>
        /// How the Body parameters travel; url-encoded form unless a request says otherwise.
        /// </summary>
        [JsonIgnore]
        public virtual RequestBodyType BodyType => RequestBodyType.FormUrlEncoded;

        /// <summary>
        /// Set by the client on the first unauthorised reply, so a request is refreshed once.
        /// </summary>
        [JsonIgnore]
        internal ServiceException UnauthorizedError { get; set; }
    }
}
