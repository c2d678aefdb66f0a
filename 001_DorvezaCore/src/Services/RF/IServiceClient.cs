/*
 * Invokes REST services with a typed request and response, defaulting to GET and an empty content
 * URL.
 */
using System.Net.Http;

namespace Dorveza.Core.Services.RF
{
	/// <summary>
	/// This class present an <see cref="IServiceClient"/> abstraction to invoke
	/// rest api
	/// </summary>
    public interface IServiceClient
    {
        IServiceConfig ServiceConfig { get; set; }

        TResponse InvokeService<TRequest, TResponse>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Get, string contentUrl = "")
			where TRequest : BaseRequest, new()
			where TResponse : BaseResponse, new();

        /// <summary>
        /// Variant whose response type carries TData; it returns that TData value instead of the
        /// whole response.
        /// </summary>
        TData InvokeService<TRequest, TResponse, TData>(TRequest modelRequest, ServiceMethod method = ServiceMethod.Get, string contentUrl = "")
			where TRequest : BaseRequest, new()
			where TResponse : BaseResponse<TData>, new();
    }
}
