using System;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace VelmeLio.Services
{
    // Запросы к серверу: JSON и загрузка файлов
    public class NetworkService
    {
        private readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Dictionaries are read and written as plain JSON objects, as the server sends them.
        /// </summary>
        private static DataContractJsonSerializer Serializer<T>() =>
            new DataContractJsonSerializer(typeof(T), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });

        // Throws HttpRequestException on an HTTP error status.
        public async Task<T> GetJsonAsync<T>(string url)
        {
            using (var response = await Client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                using (var stream = await response.Content.ReadAsStreamAsync())
                    return (T)Serializer<T>().ReadObject(stream);
            }
        }

        public async Task PostJsonAsync<T>(string url, T body)
        {
            using (var stream = new MemoryStream())
            {
                Serializer<T>().WriteObject(stream, body);
                var content = new StringContent(Encoding.UTF8.GetString(stream.ToArray()), Encoding.UTF8, "application/json");
                using (var response = await Client.PostAsync(url, content))
                    response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// Reports (downloaded, total) after every read. Total is the Content-Length, or 0 when the
        /// server does not send it.
        /// </summary>
        public async Task DownloadFileAsync(string url, string path, Action<long, long> progress)
        {
            using (var response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                response.EnsureSuccessStatusCode();
                var total = response.Content.Headers.ContentLength ?? 0;
                using (var source = await response.Content.ReadAsStreamAsync())
                using (var file = File.Create(path))
                {
                    var buffer = new byte[81920];
                    long downloaded = 0;
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        await file.WriteAsync(buffer, 0, read);
                        downloaded += read;
                        progress?.Invoke(downloaded, total);
                    }
                }
            }
        }
    }
}
