/*
 * Each call runs one path: InvokeService stamps the method and address onto the request, Send
 * builds an HttpRequestMessage through CreateRequestMessage and CreateContent and blocks until the
 * reply comes or the timeout fires, and the reply text is read into a new TResponse. Transport
 * failures are mapped to ServiceException in Send, and error statuses to HttpStatusCodeException
 * in CreateStatusException. The only state kept between calls is the shared HttpClient and
 * ServiceConfig, plus UnauthorizedError, which is stored on the request object to limit it to a
 * single refresh attempt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorveza.Core.Services.RF.Clients
{
    /// <summary>
    /// <see cref="IServiceClient"/> over HttpClient. The request's properties are placed by their
    /// RequestParam attribute: Path fills "{Name}" in Uri, QueryString goes in the query, File parts
    /// and Body values go in a JSON (Raw), url-encoded (FormUrlEncoded) or multipart (FormData)
    /// body; a GET or DELETE sends its Body values in the query. The reply body is JSON read as
    /// TResponse's Content, then RepairData is called. A failure comes back as ServiceException,
    /// and a status other than success as HttpStatusCodeException with the server's "Message" /
    /// "error_description" and "ErrorCode".
    /// </summary>
    public class ModernHttpClient : IServiceClient
    {
        #region Properties

        /// <summary>
        /// Must be set before the first call, because Send reads RequestTimeout (in seconds) from
        /// it and CreateRequestMessage reads ServiceUrl from it.
        /// </summary>
        public IServiceConfig ServiceConfig { get; set; }

        /// <summary>
        /// The client requests go through; a derived client may hand in a shared one.
        /// </summary>
        protected HttpClient HttpClient { get; set; }

        /// <summary>
        /// When true, an unauthorised call goes once through InvokeServiceWithRefreshToken.
        /// </summary>
        protected virtual bool HandleRefreshToken => false;

        #endregion

        public ModernHttpClient()
        {
            HttpClient = new HttpClient();
        }

        #region IServiceClient

        public TResponse InvokeService<TRequest, TResponse>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Get, string contentUrl = "")
            where TRequest : BaseRequest, new()
            where TResponse : BaseResponse, new()
        {
            // The method is written onto the request itself because CreateRequestMessage and the
            // refresh path read it from there. Uri is replaced only when contentUrl is non-empty;
            // otherwise the request keeps its own.
            modelRequest.Method = method;
            if (!string.IsNullOrEmpty(contentUrl))
            {
                modelRequest.Uri = contentUrl;
            }

            string reply;
            try
            {
                reply = Send(modelRequest);
            }
            catch (HttpStatusCodeException ex) when (ex.ErrorType == ErrorTypes.Unauthorized && HandleRefreshToken && modelRequest.UnauthorizedError == null)
            {
                // The exception filter lets through only an Unauthorized reply with refresh on and
                // no earlier error stored. Storing the error before the replay means a second
                // Unauthorized reply for the same request object fails the null test and reaches
                // the caller.
                modelRequest.UnauthorizedError = ex;
                return InvokeServiceWithRefreshToken<TRequest, TResponse>(modelRequest, method, contentUrl);
            }

            // An empty or whitespace reply leaves Content at its default, but RepairData still
            // runs, so an override must cope with a null Content.
            var response = new TResponse();
            if (!string.IsNullOrWhiteSpace(reply))
            {
                try
                {
                    response.ReadContent(reply);
                }
                catch (JsonException ex)
                {
                    // Only JSON errors are wrapped, with the raw reply kept as ErrorData; any
                    // other exception from ReadContent propagates as it is.
                    throw new ServiceException(ErrorTypes.UnknownServiceResponse, ex.Message, ex, null, reply);
                }
            }
            response.RepairData();
            return response;
        }

        public TData InvokeService<TRequest, TResponse, TData>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Get, string contentUrl = "")
            where TRequest : BaseRequest, new()
            where TResponse : BaseResponse<TData>, new()
        {
            // This is the Content after RepairData has run, which is default(TData) when the reply
            // was empty.
            return InvokeService<TRequest, TResponse>(modelRequest, method, contentUrl).Content;
        }

        #endregion

        #region Refresh token

        /// <summary>
        /// Called once for an unauthorised call when HandleRefreshToken is on; a derived client gets
        /// a new token here and replays the request. This base has none to get, so it gives up.
        /// </summary>
        protected virtual TResponse InvokeServiceWithRefreshToken<TRequest, TResponse>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Post, string contentUrl = "")
            where TRequest : BaseRequest, new()
            where TResponse : BaseResponse, new()
        {
            // This is the error stored by InvokeService; the hook runs first, and then that
            // HttpStatusCodeException reaches the caller.
            var exception = modelRequest.UnauthorizedError;
            ThrowUnauthorizeExceptionWhenRefreshTokenExpired(exception);
            throw exception;
        }

        /// <summary>
        /// Called just before the unauthorised error is thrown when no new token could be had (a
        /// client logs the user out here).
        /// </summary>
        public virtual void ThrowUnauthorizeExceptionWhenRefreshTokenExpired(Exception ex)
        {
        }

        #endregion

        #region Private methods

        private string Send(BaseRequest request)
        {
            try
            {
                // The token cancels after RequestTimeout seconds. SendAsync with its default
                // completion option buffers the whole body, so the timeout covers the download as
                // well. Running the task on the thread pool keeps its continuations off the
                // caller's synchronization context while GetResult blocks, and GetResult rethrows
                // the original exception rather than an AggregateException, so the catches below
                // match.
                using (var message = CreateRequestMessage(request))
                using (var cancellation = new CancellationTokenSource(TimeSpan.FromSeconds(ServiceConfig.RequestTimeout)))
                using (var reply = Task.Run(() => HttpClient.SendAsync(message, cancellation.Token)).GetAwaiter().GetResult())
                {
                    // The body is read before the status check so that an error reply's text
                    // reaches CreateStatusException.
                    var text = Task.Run(() => reply.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                    if (!reply.IsSuccessStatusCode)
                    {
                        // HttpStatusCodeException is neither of the types caught below, so it
                        // passes straight to InvokeService.
                        throw CreateStatusException(reply.StatusCode, text);
                    }
                    return text;
                }
            }
            catch (OperationCanceledException ex)
            {
                // Any cancellation, including HttpClient's own Timeout expiring first, is reported
                // as RequestTimeout.
                throw new ServiceException(ErrorTypes.RequestTimeout, ex.Message, ex);
            }
            catch (HttpRequestException ex)
            {
                // The whole InnerException chain is searched. A TLS AuthenticationException is
                // checked before SocketException, so a handshake failure reads as TrustFailure
                // even when a socket error is also present.
                var type = HasInner<AuthenticationException>(ex) ? ErrorTypes.TrustFailure
                    : HasInner<SocketException>(ex) ? ErrorTypes.NoInternetConnection
                    : ErrorTypes.NetworkError;
                throw new ServiceException(type, ex.Message, ex);
            }
        }

        private HttpRequestMessage CreateRequestMessage(BaseRequest request)
        {
            var path = request.Uri ?? string.Empty;
            var query = new List<KeyValuePair<string, string>>();
            var body = new List<KeyValuePair<string, object>>();
            var files = new List<KeyValuePair<RequestParamAttribute, object>>();

            foreach (var property in request.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Every property whose getter's base definition lives in BaseRequest is skipped,
                // including an overridden BodyType, so the steering members never become
                // parameters. Indexers and [JsonIgnore] properties are skipped as well.
                if (property.GetMethod?.GetBaseDefinition().DeclaringType == typeof(BaseRequest) || property.GetIndexParameters().Length > 0
                    || property.GetCustomAttribute<JsonIgnoreAttribute>() != null)
                {
                    continue;
                }
                var param = property.GetCustomAttribute<RequestParamAttribute>() ?? new RequestParamAttribute();
                // The name comes from the attribute's PropertyName first, then from JsonProperty,
                // then from the property name; for example, [JsonProperty("user_id")] UserId is
                // sent as "user_id".
                var name = !string.IsNullOrEmpty(param.PropertyName) ? param.PropertyName
                    : property.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? property.Name;
                var value = property.GetValue(request);
                switch (param.Type)
                {
                    case RequestParamType.Path:
                        // The replacement is literal and case-sensitive, and the value is escaped,
                        // so "a/b" becomes "a%2Fb" and null becomes empty. A placeholder with no
                        // matching property stays in the URL.
                        path = path.Replace("{" + name + "}", System.Uri.EscapeDataString(Format(value)));
                        break;
                    case RequestParamType.QueryString:
                        AddValues(query, name, value);
                        break;
                    case RequestParamType.File:
                    case RequestParamType.FileX:
                        // The resolved name is copied into a fresh attribute so CreateContent sees
                        // the final part name together with the content type.
                        files.Add(new KeyValuePair<RequestParamAttribute, object>(new RequestParamAttribute { PropertyName = name, ContentType = param.ContentType }, value));
                        break;
                    default:
                        body.Add(new KeyValuePair<string, object>(name, value));
                        break;
                }
            }

            // Only POST and PUT carry a body; for every other method the Body values move into the
            // query, and File parts are not sent at all.
            var hasBody = request.Method == ServiceMethod.Post || request.Method == ServiceMethod.Put;
            if (!hasBody)
            {
                body.ForEach(x => AddValues(query, x.Key, x.Value));
            }

            // An absolute address is used as it is; otherwise the two parts are joined with
            // exactly one slash, so a ServiceUrl of "base/" and a Uri of "/users" give
            // "base/users".
            var url = path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                ? path
                : ServiceConfig.ServiceUrl.TrimEnd('/') + "/" + path.TrimStart('/');
            if (query.Count > 0)
            {
                // The query is appended with "&" when the path already has a "?"; both keys and
                // values are escaped.
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", query.Select(x => System.Uri.EscapeDataString(x.Key) + "=" + System.Uri.EscapeDataString(x.Value)));
            }

            // The method's enum name is upper-cased, so ServiceMethod.Get becomes "GET".
            var message = new HttpRequestMessage(new HttpMethod(request.Method.ToString().ToUpperInvariant()), url);
            if (hasBody)
            {
                message.Content = CreateContent(request.BodyType, body, files);
            }
            if (!string.IsNullOrEmpty(request.TokenAuthentication))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue(string.IsNullOrEmpty(request.TokenType) ? "Bearer" : request.TokenType, request.TokenAuthentication);
            }
            return message;
        }

        private static HttpContent CreateContent(RequestBodyType bodyType, List<KeyValuePair<string, object>> body, List<KeyValuePair<RequestParamAttribute, object>> files)
        {
            if (bodyType == RequestBodyType.Raw)
            {
                var json = new JObject();
                foreach (var item in body)
                {
                    // Unlike the form bodies, a null value is sent as JSON null here; a repeated
                    // name keeps its last value, because the indexer overwrites it.
                    json[item.Key] = item.Value == null ? JValue.CreateNull() : JToken.FromObject(item.Value);
                }
                return new StringContent(json.ToString(Formatting.None), Encoding.UTF8, "application/json");
            }

            var fields = new List<KeyValuePair<string, string>>();
            body.ForEach(x => AddValues(fields, x.Key, x.Value));
            if (bodyType == RequestBodyType.FormUrlEncoded)
            {
                // A url-encoded body has no room for file parts, so files are sent only when the
                // body type is neither Raw nor FormUrlEncoded.
                return new FormUrlEncodedContent(fields);
            }

            var multipart = new MultipartFormDataContent();
            foreach (var field in fields)
            {
                multipart.Add(new StringContent(field.Value), field.Key);
            }
            foreach (var file in files)
            {
                // A byte[] gives one part and an IEnumerable<byte[]> gives one part per item; any
                // other value gives none.
                var parts = file.Value is byte[] single ? new[] { single } : (file.Value as IEnumerable<byte[]>)?.ToArray() ?? new byte[0][];
                var contentType = file.Key.ContentType ?? "application/octet-stream";
                for (var i = 0; i < parts.Length; i++)
                {
                    // A null entry is skipped, but i still advances, so the remaining file names
                    // keep their positions.
                    if (parts[i] == null)
                    {
                        continue;
                    }
                    var part = new ByteArrayContent(parts[i]);
                    part.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                    // The file name is the part name, the index and the media subtype, so "photo"
                    // with "image/jpeg" at index 0 becomes "photo0.jpeg". A type with no "/" is
                    // used whole, because IndexOf returns -1.
                    multipart.Add(part, file.Key.PropertyName, $"{file.Key.PropertyName}{i}.{contentType.Substring(contentType.IndexOf('/') + 1)}");
                }
            }
            return multipart;
        }

        /// <summary>
        /// A list gives one pair per item; null gives none.
        /// </summary>
        private static void AddValues(List<KeyValuePair<string, string>> target, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            // A string is excluded even though it is IEnumerable<char>. Nested lists are flattened
            // recursively, and null items are dropped.
            if (value is IEnumerable items && !(value is string))
            {
                foreach (var item in items)
                {
                    AddValues(target, name, item);
                }
                return;
            }
            target.Add(new KeyValuePair<string, string>(name, Format(value)));
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case DateTime date:
                    // DateTime uses the round-trip format, ISO 8601 with fractional seconds and a
                    // zone suffix that depends on Kind.
                    return date.ToString("o", CultureInfo.InvariantCulture);
                case bool flag:
                    // Booleans are written in lower case instead of bool's own "True" or "False".
                    return flag ? "true" : "false";
                case IFormattable formattable:
                    // The invariant culture keeps 1.5 as "1.5" on any device; an enum is
                    // IFormattable, so its name is sent.
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        private static HttpStatusCodeException CreateStatusException(HttpStatusCode status, string body)
        {
            string message = null, code = null;
            try
            {
                var json = JObject.Parse(body);
                // The message is taken from the first of "Message", "error_description" and
                // "error" that is present; an empty or non-object body makes Parse throw.
                message = (string)(json["Message"] ?? json["error_description"] ?? json["error"]);
                code = (string)json["ErrorCode"];
            }
            catch (JsonException)
            {
                // A body that is not JSON becomes the message after trimming, and a blank one
                // gives no message.
                message = string.IsNullOrWhiteSpace(body) ? null : body.Trim();
            }

            // 401, 403 and 408 have their own types, every status of 500 and above is
            // ServiceFailed, and everything else, such as 404, is UnknownError. With no message
            // the text falls back to the status, for example "404 NotFound".
            var type = status == HttpStatusCode.Unauthorized ? ErrorTypes.Unauthorized
                : status == HttpStatusCode.Forbidden ? ErrorTypes.NotAuthorized
                : status == HttpStatusCode.RequestTimeout ? ErrorTypes.RequestTimeout
                : (int)status >= 500 ? ErrorTypes.ServiceFailed
                : ErrorTypes.UnknownError;
            return new HttpStatusCodeException(status, type, message ?? $"{(int)status} {status}", code, body);
        }

        private static bool HasInner<TException>(Exception exception) where TException : Exception
        {
            // The chain starts with the exception itself, so a top-level match counts too.
            for (var inner = exception; inner != null; inner = inner.InnerException)
            {
                if (inner is TException)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
