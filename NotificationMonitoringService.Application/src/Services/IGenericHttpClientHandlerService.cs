/*
 * Declares generic HTTP calls. Each takes a URI, an auth token and optional extra headers, and
 * returns the response as a typed result; DeleteAsync returns no result.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

namespace NotificationMonitoringService.Application.Services
{
    public interface IGenericHttpClientHandlerService
    {
        Task<T> GetAsync<T>(string uri, string authToken, Dictionary<string, string> headers = null);
        Task<T> PostAsync<T>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null);
        /// <summary>
        /// This overload lets the request body type T and the response type TR differ, while the
        /// other post overloads use T for both.
        /// </summary>
        Task<TR> PostAsync<T, TR>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null);
        Task<T> PostAsync<T>(string uri, T data, string clientName = "DefaultClient", string authToken = "", Dictionary<string, string> headers = null);
        Task<T> PutAsync<T>(string uri, T data, string authToken = "", Dictionary<string, string> headers = null);
        Task DeleteAsync(string uri, string authToken = "", Dictionary<string, string> headers = null);
    }
}
