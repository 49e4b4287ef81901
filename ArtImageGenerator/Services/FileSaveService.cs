/*
 * Downloads a file's bytes from a URL through one HttpClient that every call shares, created once
 * in the static constructor.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ArtImageGenerator.Services
{
    public static class FileSaveService
    {
        private static HttpClient _httpClient;

        static FileSaveService()
        {
            _httpClient = new HttpClient();
        }

        public static async Task<byte[]> GetFileByLink(string link)
        {
            return await _httpClient.GetByteArrayAsync(link);
        }
    }
}
