// Stands in for FFImageLoading (not served here): the shared image service and its
// configuration. Image loads on a platform read Config.
using System;
using System.Net.Http;
using FFImageLoading.Config;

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
    }
}
