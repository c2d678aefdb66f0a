// Stands in for FFImageLoading's image loads (not served here; the service itself stands in
// stubs/Core): where an image comes from, as the start of a fluent TaskParameter.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public static class ImageServiceExtensions
    {
        /// <summary>
        /// Downloaded with the service's configured HttpClient.
        /// </summary>
        public static TaskParameter LoadUrl(this ImageService service, string url) => new TaskParameter(async token =>
        {
            var response = await service.Config.HttpClient.GetAsync(url, token);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }, null);

        public static TaskParameter LoadFile(this ImageService service, string filepath) => new TaskParameter(token => Task.FromResult(File.ReadAllBytes(filepath)), null);

        public static TaskParameter LoadStream(this ImageService service, Func<CancellationToken, Task<Stream>> stream) => new TaskParameter(async token =>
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
        public static TaskParameter LoadCompiledResource(this ImageService service, string resourceName) => new TaskParameter(null, resourceName);
    }
}
