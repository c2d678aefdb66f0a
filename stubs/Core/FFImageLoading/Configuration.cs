// Stands in for FFImageLoading (not served here): the configuration that AppData hands to
// ImageService.
using System.Net.Http;

namespace FFImageLoading.Config
{
    public class Configuration
    {
        /// <summary>
        /// The client images are downloaded with.
        /// </summary>
        public HttpClient HttpClient { get; set; }

        /// <summary>
        /// Seconds allowed to read a response body.
        /// </summary>
        public int HttpReadTimeout { get; set; } = 15;

        /// <summary>
        /// Seconds allowed until the response headers arrive.
        /// </summary>
        public int HttpHeadersTimeout { get; set; } = 15;
    }
}
