/*
 * Downloads the full response body of a URL into memory, sending the current user's access token
 * as a bearer Authorization header.
 */
using System.Net;
using System.Threading.Tasks;
using Zalvenia.ElreRio.Core;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class FileUtils
    {
        public static async Task<byte[]> GetBytesFromUrl(string url)
        {
            var client = new WebClient();
            client.Headers.Add(HttpRequestHeader.Authorization, $"bearer {AppData.Instance.User.AccessToken}");
            var content = await client.DownloadDataTaskAsync(url);
            return content;
        }
    }
}
