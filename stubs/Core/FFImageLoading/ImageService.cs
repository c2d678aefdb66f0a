// Stands in for FFImageLoading (not served here): the shared image service, its configuration,
// and where an image is loaded from, as the start of a fluent TaskParameter.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Config;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService
    {
        private static ImageService _instance;

        public static ImageService Instance => _instance ?? (_instance = new ImageService());

        private Configuration _config;

        /// <summary>
        /// The configuration in force; a default one until Initialize is called.
        /// </summary>
        public Configuration Config => _config ?? (_config = new Configuration { HttpClient = new HttpClient() });

        /// <summary>
        /// Replaces the configuration. A missing client gets a plain one; the client's timeout
        /// becomes the longer of the two positive timeouts.
        /// </summary>
        public void Initialize(Configuration configuration)
        {
            var config = configuration ?? new Configuration();
            if (config.HttpClient == null)
            {
                config.HttpClient = new HttpClient();
            }
            var seconds = Math.Max(config.HttpReadTimeout, config.HttpHeadersTimeout);
            if (seconds > 0)
            {
                config.HttpClient.Timeout = TimeSpan.FromSeconds(seconds);
            }
            _config = config;
        }

        /// <summary>
        /// Downloaded with the configured HttpClient.
        /// </summary>
        public TaskParameter LoadUrl(string url) => new TaskParameter(async token =>
        {
            var response = await Config.HttpClient.GetAsync(url, token);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }, null);

        public TaskParameter LoadFile(string filepath) => new TaskParameter(token => Task.FromResult(File.ReadAllBytes(filepath)), null);

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream) => new TaskParameter(async token =>
        {
            using (var source = await stream(token))
            using (var bytes = new MemoryStream())
            {
                await source.CopyToAsync(bytes);
                return bytes.ToArray();
            }
        }, null);

        /// <summary>
        /// A drawable of the app's resources, by name.
        /// </summary>
        public TaskParameter LoadCompiledResource(string resourceName) => new TaskParameter(null, resourceName);
    }
}
