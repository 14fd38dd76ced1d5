using NotificationMonitoringService.Application.Services;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Infrastructure.Services
{
    /// <summary>
    /// Sends JSON requests through the named HttpClient; a reply without a success status gives
    /// default.
    /// </summary>
    public class GenericHttpClientHandlerService : IGenericHttpClientHandlerService
    {
        private const string DefaultClient = "DefaultClient";
        private readonly IHttpClientFactory _httpClientFactory;

        public GenericHttpClientHandlerService(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public Task<T> GetAsync<T>(string uri, string authToken, Dictionary<string, string> headers = null) =>
            SendAsync<T>(HttpMethod.Get, uri, null, DefaultClient, authToken, headers);

        public Task<T> PostAsync<T>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null) =>
            SendAsync<T>(HttpMethod.Post, uri, data, DefaultClient, authToken, headers);

        public Task<TR> PostAsync<T, TR>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null) =>
            SendAsync<TR>(HttpMethod.Post, uri, data, DefaultClient, authToken, headers);

        public Task<T> PostAsync<T>(string uri, T data, string clientName = DefaultClient, string authToken = "", Dictionary<string, string> headers = null) =>
            SendAsync<T>(HttpMethod.Post, uri, data, clientName, authToken, headers);

        public Task<T> PutAsync<T>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null) =>
            SendAsync<T>(HttpMethod.Put, uri, data, DefaultClient, authToken, headers);

        public Task DeleteAsync(string uri, string authToken = "", Dictionary<string, string> headers = null) =>
            SendAsync<object>(HttpMethod.Delete, uri, null, DefaultClient, authToken, headers);

        private async Task<TR> SendAsync<TR>(HttpMethod method, string uri, object data, string clientName, string authToken, Dictionary<string, string> headers)
        {
            using var request = new HttpRequestMessage(method, uri);
            if (data != null)
            {
                request.Content = new StringContent(JsonSerializer.Serialize(data), Encoding.UTF8, "application/json");
            }
            if (!string.IsNullOrEmpty(authToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);
            }
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            using var response = await _httpClientFactory.CreateClient(clientName).SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return default;
            }
            var body = await response.Content.ReadAsStringAsync();
            return string.IsNullOrWhiteSpace(body) ? default : JsonSerializer.Deserialize<TR>(body);
        }
    }
}
