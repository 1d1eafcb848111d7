using System;
using System.Threading.Tasks;
using AlreTor.BLL.Net;

#nullable enable

namespace AlreTor.BLL.DAL.Remote
{
    /// <summary>
    /// Plain file transfers over HTTP, outside the service methods.
    /// </summary>
    public static class FileAPI
    {
        /// <summary>
        /// The body of a GET of url, through HttpClientPool. A failed request or an error status
        /// gives null, so callers only test the result.
        /// </summary>
        public static async Task<byte[]?> DownloadBytes(string url)
        {
            var client = HttpClientPool.Instance.GetClient();
            try
            {
                using var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine($"[FileAPI] DownloadBytes failed for {url}: {e.Message}");
                return null;
            }
            finally
            {
                HttpClientPool.Instance.ReleaseClient(client);
            }
        }
    }
}
